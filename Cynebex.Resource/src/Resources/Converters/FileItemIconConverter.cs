/*
 * Supplies an icon or thumbnail image for a FileItem in bindings. With parameter "1", remote items
 * get the folder icon, the image itself, a video thumbnail, a resource keyed by extension type or
 * a shell icon, while local items get a shell thumbnail. Without that parameter, directories get
 * the folder icon and everything else the shell icon. Shell icons are cached per extension in a
 * static dictionary shared by every instance, and any exception is written to the console and
 * yields null.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Cynebex.Data;
using Cynebex.Data.Model;
using Microsoft.WindowsAPICodePack.Shell;

namespace Cynebex.Resource.Resources.Converters
{
    public class FileItemIconConverter : IValueConverter
    {
        /// <summary>
        /// Resolved once in the static constructor, so the FileType.FolderType resource must
        /// already exist in application resources when the type is first used, or type
        /// initialization fails.
        /// </summary>
        private static readonly object FolderIcon;
        /// <summary>
        /// Keyed by the extension string alone, so all files with one extension share a single
        /// bitmap; entries are never removed.
        /// </summary>
        private static ConcurrentDictionary<string, object> iconDictionary = new ConcurrentDictionary<string, object>();

        static FileItemIconConverter()
        {
            FolderIcon = Application.Current.FindResource("FileType.FolderType");
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var fileItem = value as FileItem;
                if (fileItem != null)
                {
                    //保留本地图标处理类给localrecentandfile使用
                    if (parameter != null && parameter.ToString() == "1")
                    {
                        if (fileItem.IsRemote)
                        {
                            if (fileItem.IsDirectory)
                            {
                                return FolderIcon;
                            }
                            if (fileItem.Category == FileItemCategory.ImgType)
                            {
                                // FullName is parsed as a URI here, so it must be absolute;
                                // otherwise the Uri constructor throws and the catch returns null.
                                return new BitmapImage(new Uri(fileItem.FullName));
                            }
                            if (fileItem.Category == FileItemCategory.VideoType && !string.IsNullOrEmpty(fileItem.ThumbnailUrl))
                            {
                                return new BitmapImage(new Uri(fileItem.ThumbnailUrl));
                            }
                            var fileType = FileExtensionTypeDictionary.Get(fileItem.Extension);
                            // TryFindResource gives null when no resource exists for the extension
                            // type, and the shell icon is used instead.
                            var resourceKey = Application.Current.TryFindResource(string.Format("FileType.{0}", fileType));
                            if (resourceKey != null)
                            {
                                return resourceKey;
                            }
                            return GetIcon(fileItem);
                        }
                        // In mode "1" every local item, directories included, goes to the shell
                        // thumbnail.
                        return GetLocalThumbnail(fileItem);
                    }
                    else
                    {
                        if (fileItem.IsDirectory)
                        {
                            return FolderIcon;
                        }
                        return GetIcon(fileItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private object GetLocalThumbnail(FileItem fileItem)
        {
            var shellObject = ShellObject.FromParsingName(fileItem.FullName);
            // FromParsingName throws for paths the shell cannot resolve, and the exception reaches
            // the catch in Convert.
            return shellObject.Thumbnail.BitmapSource;
        }
        private object GetIcon(FileItem fileItem)
        {
            object iconObject;
            // Two threads can both miss and build an icon; TryAdd keeps the first one, and each
            // caller still returns the bitmap it built.
            if (!iconDictionary.TryGetValue(fileItem.Extension, out iconObject))
            {
                var icon = WindowsIconHelper.GetIcon(fileItem.Extension, true);
                var rect = new Int32Rect(0, 0, 32, 32);
                // The bitmap is taken from a 32×32 region of the icon handle.
                iconObject = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, rect, BitmapSizeOptions.FromEmptyOptions());
                iconDictionary.TryAdd(fileItem.Extension, iconObject);
            }
            return iconObject;
        }

    }
}
