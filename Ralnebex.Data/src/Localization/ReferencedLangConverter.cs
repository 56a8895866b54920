/*
 * Lets XAML turn a string attribute into a ReferencedLang, such as LangExtension's Reference. Only
 * string sources are accepted; null converts to null and anything else goes through ToString.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Ralnebex.Data.Localization
{
    public class ReferencedLangConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(String);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value == null ? null : new ReferencedLang(value.ToString());
        }
    }
}
