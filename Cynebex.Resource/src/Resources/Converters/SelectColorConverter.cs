/*
 * Turns a selection flag into one of two fixed brushes for one-way bindings, and conversion back
 * throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Converters
{
    public class SelectColorConverter : IValueConverter
    {
        /// <summary>
        /// Both brushes are static, so every binding through this converter shares the same two
        /// instances.
        /// </summary>
        private static SolidColorBrush selected = new SolidColorBrush(Color.FromArgb(255, 249, 127, 72));
        private static SolidColorBrush deselected = new SolidColorBrush(Color.FromArgb(255, 97, 100, 103));

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            if (value as bool? == true)
            {
                return selected;

            }
            else
            {
                // False, null and any non-bool value all take the deselected brush.
                return deselected;

            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
