/*
 * Fixed extension lists sort files into kinds: images, audio, video, word-processing, spreadsheet,
 * presentation, PDF, EPUB and plain text.
 */
namespace Cynebex.Data
{
    /// <summary>
    /// 支持的文件扩展名 (lowercase, with the leading dot), grouped by kind; Config builds its
    /// extension lists from these.
    /// </summary>
    public static class FileTypes
    {
        /// <summary>
        /// Both .jpg and .jpeg are listed as separate entries, so each spelling a kind accepts must
        /// appear in its array.
        /// </summary>
        public static readonly string[] ImgType = { ".png", ".jpg", ".jpeg", ".bmp", ".gif" };

        public static readonly string[] MusicType = { ".mp3", ".wav", ".wma", ".aac", ".m4a", ".flac", ".ogg" };

        public static readonly string[] VideoType = { ".mp4", ".avi", ".wmv", ".mov", ".mkv", ".flv", ".mpg", ".mpeg", ".rmvb" };

        public static readonly string[] DocType = { ".doc", ".docx", ".wps" };

        public static readonly string[] XlsType = { ".xls", ".xlsx", ".et" };

        public static readonly string[] PptType = { ".ppt", ".pptx", ".dps" };

        public static readonly string[] PdfType = { ".pdf" };

        public static readonly string[] EpubType = { ".epub" };

        /// <summary>
        /// Plain text has only .txt, so a file such as notes.md is not in this list.
        /// </summary>
        public static readonly string[] TxtType = { ".txt" };
    }
}
