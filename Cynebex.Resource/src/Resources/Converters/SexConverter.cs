/*
 * Maps a stored sex value either to an application resource or to a matching entry of SexHelper's
 * collection, and returns null on any failure.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Cynebex.Resource.Resources.WorkArounds;
using Cynebex.Resource.Resources.Common;

namespace Cynebex.Resource.Resources.Converters
{
    public class SexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (parameter == null)
                {
                    // Without a parameter the value's text is the resource key, and a missing key
                    // throws and ends in null.
                    return Application.Current.FindResource(value.ToString());
                }
                // With a parameter, the value is parsed as an int and compared with each item's
                // Item, and no match gives null.
                return SexHelper.SexExtensionCollection.FirstOrDefault(p => (int)p.Item == int.Parse(value?.ToString()));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
