/*
 * Holds a localization key as a DependencyObject, so XAML can create one from a plain string
 * through ReferencedLangConverter. Key and Value are dependency properties, both null by default.
 * The CLR wrappers only call GetValue and SetValue, and bindings set the values without going
 * through them.
 */
using System.ComponentModel;
using System.Windows;

namespace Ralnebex.Data.Localization
{
    /// <summary>
    /// Dependency property to have a live updated text 
    /// </summary>
    [TypeConverter(typeof(ReferencedLangConverter))]
    public class ReferencedLang : DependencyObject
    {
        public ReferencedLang(string key)
        {
            Key = key;
        }

        /// <summary>
        /// The registered name "Key" must match the CLR property name for XAML and binding lookup
        /// to find it.
        /// </summary>
        public static readonly DependencyProperty KeyProperty =
            DependencyProperty.Register(
                "Key",
                typeof(string),
                typeof(ReferencedLang), new PropertyMetadata(null));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value",
                typeof(string),
                typeof(ReferencedLang), new PropertyMetadata(null));

        public string Key
        {
            get { return (string)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
