// Stand-in for Microsoft.WindowsAPICodePack.Shell (not served; a COM wrapper of the Windows
// shell): ShellObject.FromParsingName(path).Thumbnail.BitmapSource. The shell's thumbnail cache
// can't be had here, so the thumbnail is the file itself when it is an image WPF decodes, and
// the file's shell icon (System.Drawing.Icon.ExtractAssociatedIcon) otherwise.
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellObject
    {
        private ShellObject(string path)
        {
            Thumbnail = new ShellThumbnail(path);
        }

        public ShellThumbnail Thumbnail { get; private set; }

        public static ShellObject FromParsingName(string parsingName)
        {
            if (!File.Exists(parsingName) && !Directory.Exists(parsingName))
            {
                throw new ArgumentException("No shell item at " + parsingName, nameof(parsingName));
            }
            return new ShellObject(parsingName);
        }
    }

    public class ShellThumbnail
    {
        private readonly string _path;

        internal ShellThumbnail(string path)
        {
            _path = path;
        }

        public BitmapSource BitmapSource
        {
            get
            {
                try
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.DecodePixelWidth = 256;
                    image.UriSource = new Uri(Path.GetFullPath(_path));
                    image.EndInit();
                    image.Freeze();
                    return image;
                }
                catch (NotSupportedException)
                {
                    using (var icon = System.Drawing.Icon.ExtractAssociatedIcon(_path))
                    {
                        return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    }
                }
            }
        }
    }
}
