using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ralnebex.GroupDiscussion.Resources.Converters
{
    /// <summary>
    /// Shows an element only when a group count is positive.
    /// </summary>
    class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Strips the "组" suffix, then parses the rest, so "3组" becomes visible and "0组"
            // becomes collapsed. Text that still is not an integer after stripping throws a
            // FormatException.
            if (int.Parse(value.ToString().Replace("组", "")) > 0)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        /// <summary>
        /// Converts a value back.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This converter works one way only.
            throw new NotSupportedException();
        }
    }
}
