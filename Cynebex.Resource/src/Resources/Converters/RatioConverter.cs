/*
 * Scales a base size by a percentage for a multi-binding. values[0] must be a UserControl,
 * values[1] a percentage and values[2] the base size as a double. Parameter "height" scales a
 * height with a floor of 768, and anything else scales a width with a floor of 1280. Failed type
 * checks return NaN.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class RatioConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var content = values[0] as UserControl;
            if (content == null)
            {
                return double.NaN;
            }
            // The percentage is divided by 100, so "50" gives 0.5; double.Parse throws on null or
            // non-numeric text.
            var ratio = double.Parse(values[1]?.ToString()) / 100;
            var scaleWidth = content.ActualWidth;
            var scaleHeight = content.ActualHeight;
            if (parameter?.ToString() == "height")
            {
                if (!(values[2] is double))
                {
                    return double.NaN;
                }

                scaleHeight = (double)values[2];
                // Base sizes below the floor are raised first: 600 at 50 becomes 768 × 0.5 = 384.
                if (scaleHeight < 768)
                {
                    scaleHeight = 768;
                }
                return scaleHeight * ratio;
            }

            if (!(values[2] is double))
            {
                return double.NaN;
            }

            scaleWidth = (double)values[2];
            // For example, 1920 at 25 gives 480, while 1000 at 25 is raised to 1280 and gives 320.
            if (scaleWidth < 1280)
            {
                scaleWidth = 1280;
            }
            return scaleWidth * ratio;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
