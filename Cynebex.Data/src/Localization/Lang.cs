/*
 * Resolves localized text by key from a dictionary loaded once from the ILangDictionary registered
 * with the service locator. ReferencedLang wraps a key so XAML can turn a plain string into a
 * reference through ReferencedLangConverter, and LangExtension passes that key on to Lang.Get.
 */
using CommonServiceLocator;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;

namespace Cynebex.Data.Localization
{
    /// <summary>
    /// 使用该类可以获取一组键值对中的数据。
    /// </summary>
    public static class Lang
    {
        private static readonly Logger _logger;
        private static readonly Dictionary<string, string> _dictionary;

        /// <summary>
        /// Runs once, on first use of Lang, so an ILangDictionary must be registered before then.
        /// If resolving or loading fails, the error is logged and an empty dictionary is used for
        /// the rest of the process, so every lookup falls back.
        /// </summary>
        static Lang()
        {
            _logger = LogManager.GetLogger("Lang");
            try
            {
                ILangDictionary langDictionary = ServiceLocator.Current.GetInstance<ILangDictionary>();
                _dictionary = langDictionary.GetDictionary();
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
                _dictionary = new Dictionary<string, string>();
            }
        }

        public static string Get(string key)
        {
            // A null, empty or whitespace key gives an empty string and a warning.
            if (string.IsNullOrWhiteSpace(key))
            {
                _logger.Warn("key is empty");
                return string.Empty;
            }

            if (_dictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            _logger.Warn($"'{key}' not found");
            // A missing key falls back to the part after its last dot, so "Menu.File.Open" shows
            // as "Open", and a key with no dots is returned whole.
            return key.Split('.').Last();
        }
    }

    /// <summary>
    /// 语言资源引用，可由字符串键转换得到
    /// </summary>
    [TypeConverter(typeof(ReferencedLangConverter))]
    public class ReferencedLang : DependencyObject
    {
        public ReferencedLang(string key)
        {
            Key = key;
        }
        /// <summary>
        /// 键
        /// </summary>
        public string Key
        {
            get => (string) GetValue(KeyProperty);
            set => SetValue(KeyProperty, value);
        }

        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get => (string) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.Register("Key", typeof(string), typeof(ReferencedLang), new PropertyMetadata());

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(ReferencedLang), new PropertyMetadata());
    }

    /// <summary>
    /// Lets XAML attribute strings become ReferencedLang instances; only string sources are
    /// accepted, and a null value converts to null.
    /// </summary>
    public class ReferencedLangConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            object value)
        {
            if (value != null)
            {
                return new ReferencedLang(value.ToString());
            }

            return null;
        }
    }
}
