/*
 * Makes a thumbnail. It checks that the file exists and is between 1 byte and 10 MB, loads it into
 * a bitmap detached from the file, and crops the centre to the thumbnail's aspect ratio. It then
 * scales that crop into at most the requested size and saves it, as JPEG unless another format is
 * given. Failed checks throw a plain Exception carrying a message.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Cynebex.Utils
{
    public static class ImageUtil
    {
        public static void CreateThumbnailImage(string path, string thumbPath, Size thumbSize, ImageFormat thumbImageFormat = null)
        {
            Size size = thumbSize;
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                throw new Exception("图片不存在");
            }
            if (fileInfo.Length == 0)
            {
                throw new Exception("图片大小不能为零");
            }
            if (fileInfo.Length > 10 * 1024 * 1024)
            {
                throw new Exception($"图片大小不能超过{10}MB");
            }
            Image image;
            using (var stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The loaded image is copied into a new bitmap, so it no longer needs the stream
                // once the stream is closed.
                using (var loaded = Image.FromStream(stream, true))
                {
                    image = new Bitmap(loaded);
                }
            }
            try
            {
                double x = 0;
                double y = 0;
                double w = image.Width;
                double h = image.Height;
                // diff > 0 means the image is wider than the thumbnail shape, so its width is cut;
                // a negative diff cuts its height; zero keeps the whole image.
                double diff = w / h - (double)size.Width / (double)size.Height;
                if (diff > 0)
                {
                    var w1 = w;
                    // E.g. 400x200 into 100x100: w becomes 200 / 100 * 100 = 200 and x = (400 -
                    // 200) / 2 = 100, so the middle 200x200 square is used.
                    w = h / size.Height * size.Width;
                    x = (w1 - w) / 2d;
                }
                else if (diff < 0)
                {
                    var h1 = h;
                    h = w / size.Width * size.Height;
                    y = (h1 - h) / 2d;
                }
                Rectangle source = new Rectangle((int)x, (int)y, (int)w, (int)h);
                // The target never exceeds the crop, so small images are not enlarged: for a 60x60
                // image into 100x100 the target stays 60x60, while 400x200 gives 100x100.
                Rectangle target = new Rectangle(0, 0, (int)Math.Min(w, thumbSize.Width), (int)Math.Min(h, thumbSize.Height));
                Bitmap bitmap = new Bitmap(target.Width, target.Height);
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.DrawImage(image, target, source, GraphicsUnit.Pixel);
                    g.Save();
                }
                bitmap.Save(thumbPath, thumbImageFormat ?? ImageFormat.Jpeg);
            }
            finally
            {
                // Disposing in finally frees the loaded copy even if drawing or saving throws.
                image?.Dispose();
            }
        }
    }
}
