/*
 * Decides visibility from three bound doubles and an optional trailing ElementType. The three
 * listed element types always collapse. Otherwise the element shows only when the sum of the first
 * two values, scaled by the third as a percentage, reaches 100.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class MathMinimumVisibilityConverter : IMultiValueConverter
    {
        private static ElementType[] match = new ElementType[] { ElementType.Deformation, ElementType.Explode, ElementType.RotateAbout };
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values!=null&& values.Last() is ElementType)
            {
                ElementType type = (ElementType)values.Last();
                if (match.Contains(type))
                {
                    return Visibility.Collapsed;
                }
            }
            Visibility flag = Visibility.Visible;
            // For example, (40 + 30) * 120 / 100 = 84 collapses, while (60 + 50) * 100 / 100 = 110
            // stays visible. The first three values must be boxed doubles.
            if (((double)values[0]+ (double)values[1])*(double)(values[2])/100d < 100)
            {
                flag = Visibility.Collapsed;
            }
            return flag;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
