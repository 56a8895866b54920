/*
 * Formats a byte count as a KB, MB or GB string for display, first dividing by 1024 with integer
 * truncation. Parameter "0" makes a zero length show as empty.
 */
using System;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class FileSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && long.TryParse(value.ToString(), out var length))
            {
                if (length == 0 && parameter != null && parameter.ToString() == "0")
                {
                    return string.Empty;
                }
                // Integer division: 1500 bytes becomes 1, so any size under 1024 bytes shows as "0
                // KB".
                length /= 1024;

                if (length < 1024)//小于1024K即为KB
                {
                    return string.Format("{0} KB", length);
                }

                //大于1024小于1024*1024即为MB
                if (length < 1024 * 1024)
                {
                    // For example, 5,242,880 bytes becomes 5120 KB and then "5.00 MB".
                    return (1.0 * length / 1024).ToString("f2") + " MB";
                }

                if (length < 1024 * 1024 * 1024)
                {
                    return (1.0 * length / 1024 / 1024).ToString("f2") + " GB";
                }
            }

            // Null, unparseable input and sizes of at least 1024³ KB come back unchanged.
            return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
