/*
 * Maps a bound value to a fixed pixel width chosen by the parameter. With "0" and "2", the width
 * is 0 below a threshold and fixed otherwise; with "comment", it is 128 for true and 0 otherwise.
 * Any other parameter gives 0.
 */
using System;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class FunctionAreaWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var type = parameter as string;
            if (type == "0")
            {
                // A value that is not a double makes the lifted comparison false, so the width
                // becomes 173 rather than 0; the "2" branch behaves the same with 296.
                if ((value as double?) < 520.0)
                {
                    return 0;
                }
                else
                {
                    return 173;
                }
            }
            if (type == "2")
            {
                if ((value as double?) < 800.0)
                {
                    return 0;
                }
                else
                {
                    return 296;
                }
            }
            if (type == "comment")
            {
                // Null or a value that is not a bool counts as false.
                if (((value as bool?) ?? false) == true)
                {
                    return 128;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
