/*
 * Maps a file extension to a FileType through one case-insensitive dictionary, built once when the
 * class is first used. The image, audio, video, office, PDF, EPUB and text lists come from
 * FileTypes, and the rest are listed inline.
 */
using System;
using System.Collections.Generic;
using Cynebex.Data;
using Cynebex.Data.Model;

namespace Cynebex.Resource.Resources.Converters
{
    /// <summary>
    /// 扩展名 → 文件类型: the FileType whose name keys a file's icon resource ("FileType.{type}").
    /// </summary>
    public static class FileExtensionTypeDictionary
    {
        private static readonly Dictionary<string, FileType> Types = Build();

        private static Dictionary<string, FileType> Build()
        {
            // OrdinalIgnoreCase lets ".JPG" and ".jpg" hit the same entry.
            var types = new Dictionary<string, FileType>(StringComparer.OrdinalIgnoreCase);
            Add(types, FileType.ImgType, FileTypes.ImgType);
            Add(types, FileType.MusicType, FileTypes.MusicType);
            Add(types, FileType.VideoType, FileTypes.VideoType);
            Add(types, FileType.DocType, FileTypes.DocType);
            Add(types, FileType.XlsType, FileTypes.XlsType);
            Add(types, FileType.PptType, FileTypes.PptType);
            Add(types, FileType.PdfType, FileTypes.PdfType);
            Add(types, FileType.EpubType, FileTypes.EpubType);
            Add(types, FileType.TxtType, FileTypes.TxtType);
            Add(types, FileType.RarType, ".rar", ".zip", ".7z");
            Add(types, FileType.ExeType, ".exe", ".msi");
            Add(types, FileType.ApkType, ".apk");
            Add(types, FileType.IpaType, ".ipa");
            Add(types, FileType.CADType, ".dwg", ".dxf");
            Add(types, FileType.VsdType, ".vsd", ".vsdx");
            Add(types, FileType.KeyType, ".key");
            Add(types, FileType.NumbersType, ".numbers");
            Add(types, FileType.PagesType, ".pages");
            Add(types, FileType.TorrentType, ".torrent");
            return types;
        }

        private static void Add(Dictionary<string, FileType> types, FileType type, params string[] extensions)
        {
            foreach (var extension in extensions)
            {
                // Uses the indexer rather than Dictionary.Add, so an extension listed twice takes
                // the type of the later call instead of throwing.
                types[extension] = type;
            }
        }

        /// <summary>
        /// The type of an extension (with or without its dot); OtherType when it is not known.
        /// </summary>
        public static FileType Get(string extension)
        {
            // Null and empty input both give OtherType.
            if (string.IsNullOrEmpty(extension))
            {
                return FileType.OtherType;
            }
            FileType type;
            // Keys must include the leading dot, because lookups always add one. Get("ZIP") looks
            // up ".ZIP" and gives RarType, while a key written without a dot never matches.
            return Types.TryGetValue(extension.StartsWith(".") ? extension : "." + extension, out type) ? type : FileType.OtherType;
        }
    }
}
