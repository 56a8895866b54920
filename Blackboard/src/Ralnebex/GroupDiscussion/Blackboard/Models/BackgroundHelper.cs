/*
 * Maps background choices to WPF brushes and thumbnail images loaded from image files. Built-in
 * backgrounds are chosen by index into BackgroundResources, with paths resolved under the
 * application's base directory. Thumbnails come from the parallel BackgroundThumbnailResources
 * list, and custom backgrounds come from any absolute file path. Every loader checks the file
 * first and logs a warning when it is absent. Decoding failures are logged as errors, so callers
 * get null or a shorter list rather than an exception.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ralnebex.GroupDiscussion.Blackboard.Models
{
    /// <summary>
    /// 黑板背景辅助类
    /// </summary>
    static class BackgroundHelper
    {

        /// <summary>
        /// 背景图片资源集合
        /// </summary>
        public static readonly List<string> BackgroundResources = new List<string>
        {
            @"Resources\Blackboard\1.jpg",
            @"Resources\Blackboard\2.jpg",
            @"Resources\Blackboard\3.jpg"
        };

        /// <summary>
        /// 背景图片缩略图资源集合
        /// </summary>
        public static readonly List<string> BackgroundThumbnailResources = new List<string>
        {
            @"Resources\Blackboard\t1.jpg",
            @"Resources\Blackboard\t2.jpg",
            @"Resources\Blackboard\t3.jpg"
        };

        private static readonly ILogger _logger = Logger.GetLogger();
        /// <summary>
        /// 加载背景缩略图
        /// </summary>
        public static List<BitmapImage> GetThumbnails()
        {
            // Resolving against the application base directory rather than the current directory
            // keeps the relative resource paths working whatever directory the process was started
            // from.
            var dir = System.AppDomain.CurrentDomain.BaseDirectory;
            List<BitmapImage> bitmapImages = new List<BitmapImage>();
            foreach (var item in BackgroundThumbnailResources)
            {
                var uri = Path.Combine(dir, item);
                // Missing thumbnails are skipped, so the returned list can be shorter than the
                // resource list, or empty if none exist.
                if (!File.Exists(uri))
                {
                    _logger.Warn($"缩略图不存在 {uri}");
                    continue;
                }
                try
                {
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.UriSource = new System.Uri(uri);
                    bitmap.EndInit();
                    bitmapImages.Add(bitmap);
                }
                catch (System.Exception e)
                {
                    _logger.Error(e, $"加载缩略图出错 {uri}");
                }
            }
            return bitmapImages;
        }
        /// <summary>
        /// 获取指定图片的填充<see cref="Brush"/>
        /// </summary>
        public static Brush GetBackground(int index)
        {
            // The index is used before any check, so it must lie in 0 to Count-1 (0 to 2 with
            // three entries); any other value throws here instead of returning null.
            var item = BackgroundResources[index];
            var uri = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, item);
            if (!File.Exists(uri))
            {
                _logger.Warn($"图片不存在：{uri}");
                return null;
            }
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new System.Uri(uri);
                bitmap.EndInit();

                return new ImageBrush(bitmap);
            }
            catch (System.Exception e)
            {
                _logger.Error(e, $"加载图片出错：{uri}");
                return null;
            }

        }
        /// <summary>
        /// 获取自定义图片的填充<see cref="Brush"/>
        /// </summary>
        public static Brush GetCustomBackground(string fileName)
        {
            // A null or empty name means no custom background and returns null without logging.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            var file = new FileInfo(fileName);
            // Zero-length files are rejected up front, the same as missing ones.
            if (!file.Exists || file.Length == 0)
            {
                _logger.Warn($"自定义图片不存在：{file.FullName}");
                return null;
            }
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // The name goes straight into Uri, so it must be an absolute path; a relative name
                // fails inside the try and ends as a logged null.
                bitmap.UriSource = new System.Uri(fileName);
                bitmap.EndInit();

                return new ImageBrush(bitmap);
            }
            catch (System.Exception e)
            {
                _logger.Error(e, $"加载自定义图片出错：{fileName}");
                return null;
            }
        }
    }
}
