/*
 * Supplies the key-to-text map that Lang reads once, on first use.
 */
using System.Collections.Generic;

namespace Cynebex.Data
{
    /// <summary>
    /// 语言字典提供者
    /// </summary>
    public interface ILangDictionary
    {
        Dictionary<string, string> GetDictionary();
    }
}
