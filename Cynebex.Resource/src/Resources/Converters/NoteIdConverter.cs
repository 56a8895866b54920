/*
 * Turns an integer note id into layout values for a staff, chosen by the converter parameter: a
 * bottom margin placing the note, a clef resource, or the visibility and margin of sharp, flat and
 * natural signs. An id of 0 yields an empty string in the margin and clef modes.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    internal class NoteIdConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //1: 真实大小, 2:升号, 3:降号，4:还原号
            var stype = parameter.ToString();
            // parameter.ToString() above throws on a null parameter, and value must be a boxed
            // int.
            var nid = (int)value;
            switch (stype)
            {
                case "1": //真实长度
                    {
                        if (nid == 0)
                            return "";

                        // Bottom margin moves 9 per two ids because of integer division: 55 and 56
                        // give (2/2)*9-16.5 = -7.5; ids 60 to 71 take the second branch, 60 giving
                        // (7/2+1)*9-16.5 = 19.5; 72 to 83 subtract 54, 72 giving (19/2)*9-54 = 27;
                        // from 84, 84 gives (31/2+1)*9-54 = 90.
                        if (nid < 60)
                            return new Thickness(5, 0, 0, (nid - 53) / 2 * 9 - 16.5);
                        else if (nid >= 6 && nid < 72)
                            return new Thickness(5, 0, 0, (double)((nid - 53) / 2 + 1) * 9 - 16.5);
                        else if (nid >= 72 && nid < 84)
                            return new Thickness(5, 0, 0, (double)((nid - 53) / 2) * 9 - 45 - 9);
                        else//84-95
                            return new Thickness(5, 0, 0, (double)((nid - 53) / 2 + 1) * 9 - 45 - 9);
                    }
                case "0": //谱号正偏大小
                    {
                        if (nid == 0)
                            return "";

                        // Ids below 72 pick the first resource key, 72 and up the second;
                        // FindResource throws if a key is missing.
                        if (nid < 72)
                            return Application.Current.FindResource("低音符图标");
                        else
                            return Application.Current.FindResource("高音符图标");
                    }
                case "2": //升号
                    {
                        // The sharp shows for ids 53, 54 and 88 only.
                        if (nid == 53 || nid == 54 || nid == 88)//53 还原 63 升号
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                case "3": //降号
                    {
                        if (nid >= 55 && nid <= 58 || nid >= 84 && nid <= 87)//5空格(55-58 72-75) 5线(63-66 80-83)55 还原 63 升号
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                case "4": //还原号
                    {
                        if (nid >= 59 && nid <= 61 || nid >= 81 && nid <= 83)//5空格(68-71)
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                case "5"://升降还原号
                    {
                        // Any id up to 61, including 0, gets bottom margin 28; ids 62 to 80 and
                        // above 88 fall through to an empty string.
                        if (nid <= 61)
                            return new Thickness(6, 0, 0, 28);

                        // Higher groups step up by 18: 81 to 83 get 136, 84 to 87 get 154 and 88
                        // gets 172.
                        if (nid >= 81 && nid <= 83)//5空格(68-71)
                            return new Thickness(6, 0, 0, 136);
                        else if (nid >= 84 && nid <= 87)//79-82 5线(85-92)
                            return new Thickness(6, 0, 0, 154);
                        else if (nid == 88)//升号
                            return new Thickness(6, 0, 0, 172);
                        return "";
                    }
                // Any parameter other than "0" to "5" uses the same margin formula as mode "1".
                default: // "6"或""//正常小行音符
                    {
                        if (nid == 0)
                            return "";

                        if (nid < 60)
                            return new Thickness(5, 0, 0, (nid - 53) / 2 * 9 - 16.5);
                        else if (nid >= 6 && nid < 72)
                            return new Thickness(5, 0, 0, (double)((nid - 53) / 2 + 1) * 9 - 16.5);
                        else if (nid >= 72 && nid < 84)
                            return new Thickness(5, 0, 0, (double)((nid - 53) / 2) * 9 - 45 - 9);
                        else//84-95
                            return new Thickness(5, 0, 0, (double)((nid - 53) / 2 + 1) * 9 - 45 - 9);
                    }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
