/*
 * Turns image files and GDI+ images into frozen WPF BitmapImage objects, and can wrap a GDI+ image
 * in a DrawingVisual. Both loaders decode fully during EndInit from an in-memory stream, so the
 * result does not depend on the file or stream staying available, and ImageToVisual builds on the
 * Image overload.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cynebex.Resource.Resources.Common
{
    public class ImageHelper
    {
        public static BitmapImage GetBitmapImage(string path)
        {
            // A null or empty path, a missing file or a zero-length file all yield null rather
            // than an exception.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var ii = new FileInfo(path);
            if (ii.Exists == false || ii.Length == 0)
            {
                return null;
            }
            var bitmapImage1 = new BitmapImage();
            bitmapImage1.BeginInit();
            bitmapImage1.CacheOption = BitmapCacheOption.OnLoad;
            // Reading all bytes first closes the file before decoding, so the file is not kept
            // locked by the returned image.
            bitmapImage1.StreamSource = new MemoryStream(File.ReadAllBytes(path));
            bitmapImage1.EndInit();
            bitmapImage1.Freeze();
            return bitmapImage1;
        }

        public static BitmapImage GetBitmapImage(System.Drawing.Image image)
        {
            //创建内存流
            var ms = new MemoryStream();
            //将Image对象保存到内存流中
            image.Save(ms, ImageFormat.Bmp);
            // Rewind after Save, because the decoder reads from the current position, which would
            // otherwise be the end of the stream.
            ms.Position = 0;
            //创建BitmapImage对象
            var bitmapImage = new BitmapImage();
            //BitmapImage开始初始化
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            //设置BitmapImage的流为刚才保存Image的内存流
            bitmapImage.StreamSource = ms;
            //BitmapImage完成初始化，图片被解码到内存里
            bitmapImage.EndInit();

            bitmapImage.Freeze();
            return bitmapImage;
        }

        public static Visual ImageToVisual(System.Drawing.Image image)
        {
            var bitmap = GetBitmapImage(image);
            var visual = new DrawingVisual();
            using (var drawingContext = visual.RenderOpen())
                drawingContext.DrawImage(bitmap, new System.Windows.Rect(0, 0, image.Width, image.Height));
            return visual;
        }
    }
}
