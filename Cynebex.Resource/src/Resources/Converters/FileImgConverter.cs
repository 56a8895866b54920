/*
 * Chooses an application resource for a file-type string. Each recognised type name or extension
 * maps to one resource key, looked up with FindResource, and every other input falls back to the
 * archive resource.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    class FileImgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-string value falls to the default; matching is case-insensitive because of ToLower.
            switch ((value as string ?? string.Empty).ToLower())
            {
                // Extensions are matched without a leading dot, so "DOCX" becomes "docx" and
                // matches here, while ".docx" falls to the default.
                case "doc":
                case "docx":
                    return Application.Current.FindResource("Docbackground");
                case "ppt":
                case "pptx":
                    return Application.Current.FindResource("Pptbackground");
                case "pdf":
                    return Application.Current.FindResource("Pdfbackground");
                // The word "video" and the video extensions below share one resource key.
                case "video":
                    return Application.Current.FindResource("Videobackground");
                case "xls":
                case "xlsx":
                    return Application.Current.FindResource("Xlsbackground");
                case "zip":
                case "rar":
                    return Application.Current.FindResource("Rarbackground");
                case "mp4":
                case "wmv":
                case "avi":
                case "flv":
                case "mkv":
                    return Application.Current.FindResource("Videobackground");
                case "mp3":
                    return Application.Current.FindResource("Musicbackground");
                default:
                    // Unknown types, including null and empty input, reuse the key used for zip
                    // and rar. FindResource throws if a key is absent from the application
                    // resources.
                    return Application.Current.FindResource("Rarbackground");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
