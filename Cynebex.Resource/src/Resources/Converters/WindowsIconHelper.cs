/*
 * Gets the shell's icon for an extension by asking SHGetFileInfo about a made-up file name. It
 * then copies the returned handle into a managed Icon and frees the native one.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Cynebex.Resource.Resources.Converters
{
    /// <summary>
    /// 系统文件图标: the icon Windows shows for files of an extension (shell32 SHGetFileInfo; the
    /// file need not exist).
    /// </summary>
    public static class WindowsIconHelper
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        /// <summary>
        /// With this flag the shell uses the attributes passed in and the name's extension instead
        /// of opening the file, so a name like file.docx works.
        /// </summary>
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// Fixed-size buffers that match the native struct, so the size passed as cbFileInfo is
            /// right.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The icon of the extension (".docx" or "docx"); small is 16×16, else 32×32.
        /// </summary>
        public static Icon GetIcon(string extension, bool small)
        {
            // "docx" and ".docx" both become "file.docx", and null or empty gives just "file".
            var name = "file" + (string.IsNullOrEmpty(extension) || extension.StartsWith(".") ? extension : "." + extension);
            var info = new SHFILEINFO();
            var flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (small ? SHGFI_SMALLICON : SHGFI_LARGEICON);
            SHGetFileInfo(name, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
            if (info.hIcon == IntPtr.Zero)
            {
                return null;
            }
            // Icon.FromHandle does not own the handle, so the clone takes its own copy before
            // DestroyIcon frees the original. The caller disposes the returned Icon.
            var icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }
    }
}
