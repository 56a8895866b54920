/*
 * Cleans a tool name for display or, with any parameter, looks up the tool's button resource;
 * empty input gives null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class TrimConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {


            if (parameter == null)
            {
                if (!string.IsNullOrEmpty(value?.ToString()))
                {
                    // Keeps the text before the first '(' and drops ".swf", so "Pen.swf(2)"
                    // becomes "Pen".
                    return value?.ToString().Split('(')[0].Replace(".swf", "");
                }
                return null;
            }
            if (string.IsNullOrEmpty(value?.ToString()))
            {
                return null;
            }
            // The resource key keeps any ".swf", so "Pen(2)" looks up "ToolButtonPen", and a
            // missing key throws and yields null.
            var path = "ToolButton" + value?.ToString().Split('(')[0];

            try
            {
                return Application.Current.FindResource(path);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
