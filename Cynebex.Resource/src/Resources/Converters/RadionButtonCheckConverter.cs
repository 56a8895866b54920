using Cynebex.Resource.Resources;
using System;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    /// <summary>
    /// Used for radio buttons: Convert checks a button when the bound value's text equals the
    /// parameter, and ConvertBack maps a checked button back to the parameter parsed as an int;
    /// an unchecked button leaves the source as it is.
    /// </summary>
    public class RadionButtonCheckConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value?.ToString() == parameter?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value as bool? == true)
            {
                return int.Parse(parameter.ToString());
            }
            return Binding.DoNothing;
        }
    }
}
