/*
 * Converts pictures between file bytes, GDI+ images, WPF bitmaps and visuals, grabs the whole
 * desktop, and writes a visual out as PNG. ImageToVisual builds on the Image overload of
 * GetBitmapImage. Both GetBitmapImage overloads decode at once and freeze the result, so the
 * returned bitmap no longer needs its stream and can be handed between threads.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Image = System.Drawing.Image;

namespace Cynebex.Drawing.Common.Utility
{
    public class ImageHelper
    {
      /// <summary>
        /// 根据文件路径读取图片到BitmapImage对象中
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<BitmapImage> GetBitmapImage(string path)
        {
            byte[] imageBuffer;
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // The buffer is sized to the whole file so the file can be closed before decoding
                // starts.
                imageBuffer = new byte[fs.Length];
                // ReadAsync can return fewer bytes than asked for. Its return value is not checked
                // here.
                await fs.ReadAsync(imageBuffer, 0, imageBuffer.Length);
            }
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // OnLoad makes EndInit decode the entire stream at once, so the memory stream is not
            // read again afterwards.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = new MemoryStream(imageBuffer);
            bitmapImage.EndInit();
            // A frozen bitmap is read-only and can be used from any thread, including after the
            // await resumes elsewhere.
            bitmapImage.Freeze();
            return bitmapImage;
        }
        /// <summary>
        /// Image转为BitmapImage
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static BitmapImage GetBitmapImage(Image image)
        {
            MemoryStream ms = new MemoryStream(); //创建内存流，以便保存临时图片
            // BMP keeps every pixel without loss; the stream is rewound next because Save leaves
            // its position at the end.
            image.Save(ms, ImageFormat.Bmp);
            ms.Position = 0;
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = ms;
            bitmapImage.EndInit();
            bitmapImage.Freeze();
            return bitmapImage;
        }
        /// <summary>
        /// 获取屏幕截图
        /// </summary>
        /// <returns></returns>
        public static Bitmap GetScreenSnapshot()
        {
            try
            {
                var leftTop = System.Windows.Application.Current.MainWindow.PointToScreen(new System.Windows.Point(0, 0));
                // VirtualScreen spans all monitors, and its X and Y may be negative when a monitor
                // sits left of or above the primary one.
                var rc = System.Windows.Forms.SystemInformation.VirtualScreen;
                Bitmap bitmap = new Bitmap((int)rc.Width, (int)rc.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    // Copying from the virtual screen's own corner to (0,0) places the whole
                    // desktop into the bitmap.
                    graphics.CopyFromScreen(rc.X, rc.Y, 0, 0, rc.Size, CopyPixelOperation.SourceCopy);
                }
                return bitmap;
            }
            catch
            {
                // Any failure, such as a missing main window, yields null, so callers must check
                // the result.
                return null;
            }
        }
        /// <summary>
        /// Image转Visual
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static Visual ImageToVisual(Image image)
        {
            BitmapImage bitmap = GetBitmapImage(image);
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext context = drawingVisual.RenderOpen())
            {
                // The rectangle uses the source image's pixel size, so one image pixel maps to one
                // WPF unit.
                context.DrawImage(bitmap, new Rect(0, 0, image.Width, image.Height));
            }
            return drawingVisual;
        }
        /// <summary>
        /// Visual转换为PNG图片
        /// </summary>
        /// <param name="visual">Visual结果</param>
        /// <param name="width">保存的图片宽度</param>
        /// <param name="height">保存的图片高度</param>
        /// <param name="savePath">保存的路径地址 如：C:\\Images\\123.png</param>
        public static void SaveElementToPng(Visual visual, int width, int height, string savePath)
        {
            string path = System.IO.Path.GetDirectoryName(savePath);
            if (!Directory.Exists(path))
            {
                // The folder is created first so File.Create does not fail on a missing directory.
                Directory.CreateDirectory(path);
            }
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap(
                width, height, 0d, 0d, PixelFormats.Default);
            // Width and height are in pixels; the visual is drawn at its own coordinates and
            // anything outside that area is cut off.
            renderBitmap.Render(visual);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(renderBitmap));
            // File.Create replaces any existing file at that path.
            using (Stream stm = File.Create(savePath))
            {
                encoder.Save(stm);
            }

        }
        
    }
}
