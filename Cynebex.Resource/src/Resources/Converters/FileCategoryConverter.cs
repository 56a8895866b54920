/*
 * Maps a FileItemCategory value to a fixed display label for binding, with one label per listed
 * category. Input that is not a category gives an empty string, and conversion is one-way.
 */
using System;
using System.Windows.Data;
using Cynebex.Data.Model;

namespace Cynebex.Resource.Resources.Converters
{
    public class FileCategoryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) 
        {
            if (value is FileItemCategory itemCategory)
            {
                switch (itemCategory)
                {
                    case FileItemCategory.FolderType: return "文件夹";
                    case FileItemCategory.ImgType: return "图片";
                    case FileItemCategory.VideoType: return "视频";
                    case FileItemCategory.TxtType: return "文本";
                    case FileItemCategory.MusicType: return "音频";
                    case FileItemCategory.DocType: return "Word";
                    case FileItemCategory.XlsType: return "Excel";
                    case FileItemCategory.PptType: return "PPT";
                    case FileItemCategory.RarType: return "压缩包";
                    case FileItemCategory.OtherType: return "其他";
                    // Enum values with no case of their own fall here and get the same label as
                    // OtherType.
                    default: return "其他";
                }
            }
            // Returned for null or for any value that is not a FileItemCategory, so the bound text
            // is blank.
            return string.Empty;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) 
        {
            throw new NotImplementedException();
        }
    }
}
