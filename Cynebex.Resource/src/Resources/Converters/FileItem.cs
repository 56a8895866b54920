using Cynebex.Data.Model;

namespace Cynebex.Resource.Resources.Converters
{
    /// <summary>
    /// 文件项: a local or remote (cloud) file or folder as a file list shows it.
    /// </summary>
    public class FileItem
    {
        /// <summary>
        /// Path of a local item; the absolute URL of a remote one.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Lowercase, with the leading dot.
        /// </summary>
        public string Extension { get; set; }

        public bool IsDirectory { get; set; }

        public bool IsRemote { get; set; }

        public FileItemCategory Category { get; set; }

        public string ThumbnailUrl { get; set; }
    }
}
