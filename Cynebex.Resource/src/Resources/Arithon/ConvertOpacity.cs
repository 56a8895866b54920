/*
 * Converts a bound percentage into a clamped opacity and back. It also serves as its own markup
 * extension, so XAML can use it without declaring a resource.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cynebex.Resource.Resources.Arithon
{
    /// <summary>
    /// 透明度转换: an opacity slider's percentage (0..100) as an Opacity (0..1); used in XAML as
    /// a markup extension, {arithon:ConvertOpacity}.
    /// </summary>
    public class ConvertOpacity : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double percent;
            // Any value is read through ToString with the invariant culture, so 50, 50.0 and "50"
            // all give 0.5. Null or unparseable input gives 1, which is fully opaque, and 150 is
            // clamped to 1.
            if (value == null || !double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out percent))
            {
                return 1d;
            }
            return Math.Max(0d, Math.Min(1d, percent / 100d));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double ? (double)value * 100d : value;
        }
    }
}
