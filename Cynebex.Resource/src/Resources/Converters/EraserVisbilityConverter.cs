/*
 * Shows an element only when the bound EraserType matches the mode named by the converter
 * parameter, so each eraser option can bind the same value with its own parameter.
 */
using Cynebex.Drawing.Common;
using System;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    internal class EraserVisbilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing requires the bound value to be an EraserType; anything else throws
            // InvalidCastException.
            var index = (EraserType)value;
            // Parameter "0" matches Pixel, "1" Count and "2" Span; a null or other string falls to
            // Collapsed, while a non-string parameter throws on the cast.
            switch ((string)parameter)
            {
                case "0":
                    {
                        if (index == EraserType.Pixel)
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                case "1":
                    {
                        if (index == EraserType.Count)
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                case "2":
                    {
                        if (index == EraserType.Span)
                            return Visibility.Visible;
                        return Visibility.Collapsed;
                    }
                default:
                    {
                        return Visibility.Collapsed;
                    }
            }
        }

        /// <summary>
        /// Binding back is not supported, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
