/*
 * WPF value converters that turn image file names or raw bytes into image sources, reduce a width
 * by 2, and map a TimeSpan to and from seconds. Each class implements IValueConverter on its own,
 * and none shares state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;


namespace Cynebex.Drawing.Common.Utility
{
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is a file name resolved under an Img folder beside the application base
            // directory; a missing file gives null.
            string path = AppDomain.CurrentDomain.BaseDirectory + "Img\\" + value.ToString();
            if (File.Exists(path))
            {
                BitmapImage bi = new BitmapImage()
                {
                    CacheOption = BitmapCacheOption.Default,
                    CreateOptions = BitmapCreateOptions.None
                };
                bi.BeginInit();
                // Loading from an in-memory copy of the bytes means the bitmap does not keep the
                // file open. Freeze then makes the image immutable and usable from other threads.
                bi.StreamSource = new MemoryStream(File.ReadAllBytes(path));
                if(((string)value).EndsWith("jpg"))//如果是预览图
                {
                    // Setting both sizes decodes the file to exactly 130×86 pixels whatever its
                    // aspect ratio.
                    bi.DecodePixelWidth = 130;
                    bi.DecodePixelHeight = 86;
                }
                bi.EndInit();
                bi.Freeze();
                ImageSource source = bi;
                return source;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class NetImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            // The value must be a byte array. Bytes that cannot be decoded are logged and give
            // null, leaving the bound image empty.
            MemoryStream ms = new MemoryStream((byte[])value);
            try
            {
                return BitmapFrame.Create(ms, BitmapCreateOptions.None, BitmapCacheOption.Default);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }

    public class PopupWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double width = (double)value;
            // A source width of 200 gives 198.
            return width - 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ProgressConverter : IValueConverter
    {
        public object Convert(object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
        {
            TimeSpan time = (TimeSpan)value;
            // A TimeSpan of 1:30 gives 90.0, and ConvertBack turns 90.0 back into 1:30.
            return time.TotalSeconds;
        }

        public object ConvertBack(object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
        {
            return TimeSpan.FromSeconds((double)value);
        }
    }
}
