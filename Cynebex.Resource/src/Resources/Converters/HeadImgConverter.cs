/*
 * Produces a user-face brush. Empty input gives one default resource. Otherwise a fixed cached
 * image file is read fully into memory, decoded into a BitmapImage and wrapped in an ImageBrush,
 * with a second default resource when the file is missing or reading fails.
 */
using Cynebex.Data;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Converters
{
    class HeadImgConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound string only decides between the default and the cached image; its content
            // is never used as a path.
            if (string.IsNullOrEmpty(value as string))
            {
                return Application.Current.Resources["Navigation.默认头像"];
            }

            var temppath = Path.Combine(Config.CacheDir, "UserFace.jpg");
            if (File.Exists(temppath))
            {
                try
                {

                    using (BinaryReader reader = new BinaryReader((File.Open(temppath, FileMode.Open))))
                    {
                        FileInfo fileInfo = new FileInfo(temppath);
                        // Reading all the bytes into a MemoryStream lets the file handle close
                        // when the using block ends, while the bitmap keeps its own copy of the
                        // data.
                        byte[] bytes = reader.ReadBytes((int)fileInfo.Length);
                        reader.Close();
                        BitmapImage bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.StreamSource = new MemoryStream(bytes);
                        bitmap.EndInit();
                        bitmap.CacheOption = BitmapCacheOption.OnLoad;
                        ImageBrush imgb = new ImageBrush
                        {
                            ImageSource = bitmap
                        };
                        return imgb;
                    }
                }
                catch
                {
                    // Any exception while opening, reading or decoding the file lands here.
                    return Application.Current.Resources["defaultFace"];
                }
            }
            return Application.Current.Resources["defaultFace"];

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
