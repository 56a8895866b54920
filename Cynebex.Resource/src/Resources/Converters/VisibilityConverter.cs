/*
 * Maps a value to Visibility in one of four ways chosen by the parameter: an inverted flag,
 * membership in a string list, text equality, or a plain flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool convertedParam = false;
            if (parameter == null)
            {
                // Without a parameter the flag is inverted: true and null collapse, while false or
                // any other value shows.
                if ((value is bool && (bool)value) || (value == null))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
            if (parameter is IEnumerable<string> pv)
            {
                return pv.Contains(value?.ToString()) ? Visibility.Visible : Visibility.Collapsed;
            }
            // A parameter that cannot be read as a bool is compared as text, so value 2 with
            // parameter "2" shows.
            if (!bool.TryParse(parameter?.ToString(), out convertedParam))
            {
                return value?.ToString() == parameter?.ToString() ? Visibility.Visible : Visibility.Collapsed;
            }

            // Both "True" and "False" land here, and only a true value shows.
            if ((value is bool && (bool)value))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
