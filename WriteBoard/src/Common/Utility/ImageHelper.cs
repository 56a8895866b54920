/*
 * Converts between GDI+ images, WPF bitmaps and visuals, and captures or saves rendered images.
 * Both GetBitmapImage overloads copy their source fully into memory, decode it with OnLoad
 * caching, then freeze the result so it can be used from other threads; ImageToVisual builds on
 * the Image overload. GetScreenSnapshot captures the virtual desktop as a GDI+ bitmap, and
 * SaveElementToPng renders a visual to a PNG file.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace WriteBoard.Common.Utility
{
    public class ImageHelper
    {
        public static async Task<BitmapImage> GetBitmapImage(string path)
        {
            byte[] picByte;
            // The file is read completely and closed before decoding, so the image does not keep
            // it locked.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                picByte = new byte[fs.Length];
                await fs.ReadAsync(picByte, 0, picByte.Length);
            }

            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = new MemoryStream(picByte);
            bitmapImage.EndInit();

            // Freezing makes the bitmap read-only and usable from threads other than the one that
            // created it, including wherever the await resumed.
            bitmapImage.Freeze();
            return bitmapImage;
        }

        public static BitmapImage GetBitmapImage(System.Drawing.Image image)
        {
            var stream = new MemoryStream();
            // The image is encoded as BMP into memory and the stream is rewound; OnLoad
            // caching decodes the whole image during EndInit.
            image.Save(stream, ImageFormat.Bmp);
            stream.Position = 0;
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = stream;
            bitmapImage.EndInit();
            bitmapImage.Freeze();
            return bitmapImage;
        }

        /// <summary>
        /// 获取全屏的图像(包括在屏幕以外的部分)
        /// </summary>
        /// <returns></returns>
        public static System.Drawing.Bitmap GetScreenSnapshot()
        {
            try
            {
                // Copying covers the whole virtual desktop from its origin; this throws if there is
                // no main window.
                System.Windows.Point p = System.Windows.Application.Current.MainWindow.PointToScreen(new System.Windows.Point(0, 0));
                // The virtual screen spans every monitor and may start at negative coordinates:
                // with a 1920-wide monitor left of the primary, X is -1920 and Width 3840, and the
                // copy from (-1920, Y) lands at (0, 0) in the bitmap.
                System.Drawing.Rectangle rect = SystemInformation.VirtualScreen;
                // The bitmap is 24-bit RGB, so the capture has no alpha channel; the caller owns
                // the returned bitmap and must dispose it.
                System.Drawing.Bitmap image = new System.Drawing.Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                {
                    g.CopyFromScreen(rect.X, rect.Y, 0, 0, new System.Drawing.Size(rect.Width, rect.Height));
                }
                return image;
            }
            catch
            {
                // Any failure yields null, so callers must check for it.
                return null;
            }
        }

        public static Visual ImageToVisual(System.Drawing.Image image)
        {
            BitmapImage img = GetBitmapImage(image);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
     
                // The rectangle uses the image's pixel width and height as device-independent
                // units, so an 800 by 600 image is drawn 800 by 600 whatever DPI the decoded
                // bitmap reports.
                context.DrawImage(img, new Rect(0,0, image.Width, image.Height));
            }
            return visual;
        }
       
       
        public static void SaveElementToPng(Visual visual,int width,int height,string savePath)
        {
            // savePath needs a directory part, because an empty directory name makes
            // CreateDirectory throw.
            string directory = System.IO.Path.GetDirectoryName(savePath);
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            // width and height set the output size in pixels; the visual is rendered from its own
            // origin, and anything beyond that size is cut off.
            RenderTargetBitmap target = new RenderTargetBitmap(width, height, 0, 0, System.Windows.Media.PixelFormats.Default);
            target.Render(visual);
            PngBitmapEncoder encode = new PngBitmapEncoder();
            encode.Frames.Add(BitmapFrame.Create(target));
            // File.Create overwrites any existing file at savePath.
            using (System.IO.Stream stream = System.IO.File.Create(savePath))
            {
                encode.Save(stream);
            }
        }
    }
}
