/*
 * Shows or hides a preview element based on a file extension, and the converter parameter chooses
 * which group of extensions counts: "1" for documents and presentations, "2" for video and audio.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class PreviewVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            var type = parameter.ToString();
            var exType = value.ToString();
            if (type == "1")
            {
                // Matches are exact and case-sensitive with no leading dot, so "PPTX" or ".pptx"
                // collapse.
                if (exType == "ppt" || exType == "pptx" || exType == "doc" || exType == "docx")
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            else if (type == "2")
            {
                switch (exType)
                {

                    case "mp4":
                    case "wmv":
                    case "avi":
                    case "flv":
                    case "mkv":
                        return Visibility.Visible;
                    case "mp3":
                        return Visibility.Visible;
                    default:
                        return Visibility.Collapsed;
                }

            }
            // Any parameter other than "1" or "2" leaves the element visible whatever the
            // extension.
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
