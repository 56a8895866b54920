/*
 * Enumerations for file dialogs and file kinds; the Description attributes hold the Chinese
 * display names.
 */
using System.ComponentModel;

namespace Cynebex.Data.Model
{
    public enum ExplorerDialogMode
    {
        None,
        CoursewareOpen,
        CoursewareSave,
        Multimedia,
    }

    public enum FileItemCategory
    {
        [Description("文件夹")]
        FolderType,
        [Description("图片")]
        ImgType,
        [Description("视频")]
        VideoType,
        [Description("文本")]
        TxtType,
        [Description("音频")]
        MusicType,
        [Description("文档")]
        DocType,
        [Description("表格")]
        XlsType,
        [Description("课件")]
        PptType,
        [Description("压缩包")]
        RarType,
        /// <summary>
        /// The first nine members take the values 0 to 8, so no member has a value from 9 to 98
        /// before OtherType at 99 and Ppt at 100.
        /// </summary>
        [Description("其他")]
        OtherType = 99,
        Ppt = 100,
    }

    /// <summary>
    /// Alphabetical order gives different numbers than FileItemCategory for the same names: ImgType
    /// is 1 there and 8 here, so values must be converted by name.
    /// </summary>
    public enum FileType
    {
        ApkType,
        Apps,
        CADType,
        DocType,
        EpubType,
        ExeType,
        FolderType,
        GeneralType,
        ImgType,
        IpaType,
        KeyType,
        MusicType,
        NumbersType,
        OtherType,
        PagesType,
        PandType,
        PdfType,
        PptType,
        RarType,
        TorrentType,
        TxtType,
        VideoType,
        VsdType,
        XlsType,
        YiouType,
    }
}
