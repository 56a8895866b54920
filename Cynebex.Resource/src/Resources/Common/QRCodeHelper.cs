/*
 * Encodes text as a QR code with ZXing, returns it as a GDI+ bitmap and converts such bitmaps into
 * WPF image sources. Both Create overloads encode to a BitMatrix with UTF-8 text and the lowest
 * error-correction level, render it to raw pixels and hand those to ToBitmap;
 * ChangeBitmapToImageSource is the bridge for showing the result in WPF.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using ZXing.QrCode.Internal;

namespace Cynebex.Resource.Resources.Common
{
    public class QRCodeHelper
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly Logger _logger = LogManager.GetLogger("QRCodeHelper");

        /// <summary>
        /// Frees the GDI handle returned by Bitmap.GetHbitmap; SetLastError lets a failed call be
        /// reported through Win32Exception.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="text">信息</param>
        /// <returns></returns>
        public static System.Drawing.Bitmap Create(string text)
        {
            var qrWriter = new ZXing.MultiFormatWriter();
            var hint = new Dictionary<ZXing.EncodeHintType, object>();
            hint.Add(ZXing.EncodeHintType.CHARACTER_SET, "UTF-8");
            hint.Add(ZXing.EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.L); //容错级别
            ZXing.Common.BitMatrix m = qrWriter.encode(text, ZXing.BarcodeFormat.QR_CODE, 400, 400, hint);//指定宽高

            var writer = new ZXing.BarcodeWriterPixelData();
            var img = ToBitmap(writer.Write(m));
            // The image is also saved as code.jpg in the process's current directory, replacing
            // any earlier file; delete and save failures are only logged, so the bitmap is
            // returned even when nothing was written.
            string fileName = Directory.GetCurrentDirectory() + "\\code.jpg";

            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("删除二维码文件失败：" + ex.Message);
            }
            try
            {
                img.Save(fileName);
            }
            catch (Exception ex)
            {
                _logger.Error("保存二维码图片错误：" + ex.Message);
            }

            return img;
        }

        /// <summary>
        /// Caller-sized variant with the margin hint set to 0, so the code reaches the bitmap
        /// edges; it writes no file.
        /// </summary>
        public static System.Drawing.Bitmap Create(string text, int width, int height)
        {
            var qrWriter = new ZXing.MultiFormatWriter();
            var hint = new Dictionary<ZXing.EncodeHintType, object>();
            hint.Add((ZXing.EncodeHintType)12, true);
            hint.Add(ZXing.EncodeHintType.MARGIN, 0);
            hint.Add(ZXing.EncodeHintType.CHARACTER_SET, "UTF-8");
            hint.Add(ZXing.EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.L); //容错级别
            ZXing.Common.BitMatrix m = qrWriter.encode(text, ZXing.BarcodeFormat.QR_CODE, width, height, hint);//指定宽高

            var writer = new ZXing.BarcodeWriterPixelData();
            return ToBitmap(writer.Write(m)); ;
        }

        /// <summary>
        /// Copies ZXing's rendered pixels (32-bit BGRA rows) into a GDI bitmap.
        /// </summary>
        private static System.Drawing.Bitmap ToBitmap(ZXing.Rendering.PixelData pixelData)
        {
            // Format32bppRgb uses 4 bytes per pixel with the alpha byte ignored, so each row is
            // exactly Width*4 bytes and the pixel array can be copied in one block; for example a
            // 400-pixel row is 1600 bytes.
            var bitmap = new System.Drawing.Bitmap(pixelData.Width, pixelData.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            var data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, pixelData.Width, pixelData.Height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            try
            {
                Marshal.Copy(pixelData.Pixels, 0, data.Scan0, pixelData.Pixels.Length);
            }
            finally
            {
                // UnlockBits in finally keeps the bitmap usable even if the copy throws.
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        /// <summary>
        /// 转换系统二维码到可视界面二维码
        /// </summary>
        /// <param Name="bitmap"></param>
        /// <returns></returns>
        public static ImageSource ChangeBitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap creates a separate GDI handle that the Bitmap does not free; it is
            // deleted once the WPF source has been built from it, and a failed delete throws.
            IntPtr hBitmap = bitmap.GetHbitmap();

            ImageSource wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
     hBitmap, IntPtr.Zero, Int32Rect.Empty,
     System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

            if (!DeleteObject(hBitmap))
            {
                throw new System.ComponentModel.Win32Exception();
            }
            return wpfBitmap;
        }
    }
}
