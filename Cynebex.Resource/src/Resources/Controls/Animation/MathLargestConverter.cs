/*
 * Computes the width or height of the box that bounds a width-by-height rectangle rotated by a
 * whole number of degrees, plus 2. values[2] must be a boxed int, not a double. Otherwise, or for
 * a parameter other than "width" or "height", it returns 0. For example, 100 by 50 at 90 degrees
 * gives a "height" of about 2 + 100 + 0 = 102.
 */
using System;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Controls.Animation
{
    public class MathLargestConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values[0] is double && values[1] is double && values[2] is int)
            {
                var width = (double)values[0];
                var height = (double)values[1];
                var degree = (int)values[2];
                var wh = parameter?.ToString();

                var radian = (degree * Math.PI) / 180.0;
                if (wh == "height")
                {
                    return 2 + Math.Abs(width * Math.Sin(radian)) + Math.Abs(height * Math.Cos(radian));
                }
                else if (wh == "width")
                {
                    return 2 + Math.Abs(width * Math.Cos(radian)) + Math.Abs(height * Math.Sin(radian));
                }
            }
            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
