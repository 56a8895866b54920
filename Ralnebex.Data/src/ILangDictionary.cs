/*
 * Contract for a source of localized strings, returned as one key-to-text dictionary.
 */
using System.Collections.Generic;

namespace Ralnebex.Data
{
    public interface ILangDictionary
    {
        Dictionary<string, string> GetDictionary();
    }
}
