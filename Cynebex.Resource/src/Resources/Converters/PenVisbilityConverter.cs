/*
 * Shows one of three tool panels depending on the current pen. The parameter names a panel, and
 * the result is Visible only when the pen type belongs to that panel.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cynebex.Drawing.Common;

namespace Cynebex.Resource.Resources.Converters
{
    class PenVisbilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a PenType and the parameter a string, since both casts are direct.
            // Parameter "0" matches the five drawing pens, "1" the selector and "2" text.
            PenType type=(PenType)value;
            string parm=(string)parameter;
            switch (type)
            {
                case PenType.Eraser:
                case PenType.Ink:
                case PenType.Polyline:
                case PenType.HighLine:
                case PenType.Rectangle:
                    //预制字号选择器可见
                    return parm=="0"? Visibility.Visible : Visibility.Collapsed ;
                case PenType.Selector:
                    //导入图片的选择器可见
                    return parm == "1" ? Visibility.Visible : Visibility.Collapsed;
                case PenType.Text:
                    //插入文本字体选择器可见
                    return parm == "2" ? Visibility.Visible : Visibility.Collapsed;
                default:
                    // Any other pen type hides every panel.
                    return Visibility.Collapsed;
            }
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
