/*
 * Numbered categories for file items, with OtherType set apart at 99.
 */
namespace Ralnebex.Data.Model
{
    public enum FileItemCategory
    {
        FolderType = 0,
        ImgType = 1,
        VideoType = 2,
        TxtType = 3,
        MusicType = 4,
        DocType = 5,
        XlsType = 6,
        PptType = 7,
        RarType = 8,
        OtherType = 99
    }
}
