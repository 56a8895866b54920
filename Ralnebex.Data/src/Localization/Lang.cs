/*
 * Static lookup of localized text. The static constructor runs once, on first use of Lang, and
 * resolves an ILangDictionary through ServiceLocator; any failure is logged and leaves an empty
 * dictionary, so the registration must exist before that first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using NLog;

namespace Ralnebex.Data.Localization
{
    public static class Lang
    {
        private static readonly Logger _logger;
        private static readonly Dictionary<string, string> _dictionary;
        static Lang()
        {
            _logger = LogManager.GetLogger("Lang");
            try
            {
                var dict = ServiceLocator.Current.GetInstance<ILangDictionary>();
                _dictionary = dict.GetDictionary();
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
                _dictionary = new Dictionary<string, string>();
            }
        }

        public static string Get(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                _logger.Warn("key is empty");
                return string.Empty;
            }

            if (_dictionary.TryGetValue(key, out string value))
            {
                return value;
            }
            
            _logger.Warn($"'{key}' not found");
            // A missing key returns its last dot-separated part, e.g. "Menu.File.Open" gives
            // "Open"; a key without dots comes back whole.
            return key.Split('.').Last();
        }
    }
}
