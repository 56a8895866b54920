using System;
using System.Globalization;
using System.Windows.Data;

namespace Ralnebex.GroupDiscussion.Resources.Converters
{
    /// <summary>
    /// Turns a boolean into an icon name for a volume on or off state.
    /// </summary>
    class PackIconConverter : IValueConverter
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
            // The value must be a bool; null or any other type makes the cast throw.
            if ((bool)value)
                return "VolumeHigh";
            else
                return "VolumeOff";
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
            // This converter works one way only, so two-way bindings fail on write-back.
            throw new NotSupportedException();
        }
    }
}
