/*
 * Numbered file kinds, 0 to 24 in alphabetical order. The numbers differ from FileItemCategory's
 * for the same names (DocType is 3 here, 5 there), so the two enums can't be cast into each other.
 */
namespace Ralnebex.Data.Model
{
    public enum FileType
    {
        ApkType = 0,
        Apps = 1,
        CADType = 2,
        DocType = 3,
        EpubType = 4,
        ExeType = 5,
        FolderType = 6,
        GeneralType = 7,
        ImgType = 8,
        IpaType = 9,
        KeyType = 10,
        MusicType = 11,
        NumbersType = 12,
        OtherType = 13,
        PagesType = 14,
        PandType = 15,
        PdfType = 16,
        PptType = 17,
        RarType = 18,
        TorrentType = 19,
        TxtType = 20,
        VideoType = 21,
        VsdType = 22,
        XlsType = 23,
        YiouType = 24,
    }
}
