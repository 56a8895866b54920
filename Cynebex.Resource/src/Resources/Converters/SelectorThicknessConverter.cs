/*
 * Sizes and offsets selection handles so they keep a constant on-screen size under page zoom.
 * values[0] is a zoom percentage turned into a scale factor, every constant is divided by it, and
 * the parameter picks which size or margin is returned.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class SelectorThicknessConverter : IMultiValueConverter
    {
        /// <summary>
        /// These are sizes at 100 percent zoom. The constant width is the handle size used for
        /// "scale" and for all margins.
        /// </summary>
        private const double pwidth = 20;
        private const double pheight = 8;
        private const double rheight = 20;
        private const double width = 9;
        private const double rwidth = 9;
        /// <summary>
        /// values[0] 页面放大倍数
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double scale = 1;
            // A non-double zoom leaves scale at 1. A zoom of 200 gives scale 2, so "width" returns
            // 20 / 2 = 10. A zoom of 0 makes every double result infinite.
            if (values[0] is double)
                scale = (double)values[0] / 100d;
            string p = parameter == null ? null : parameter.ToString();
            if (p == "width")
            {
                //width高度
                return pwidth / scale;
            }
            else if (p == "height")
            {
                return pheight / scale;
            }
            else if (p == "rheight")
            {
                return rheight / scale;
            }
            else if (p == "rwidth")
            {
                return rwidth / scale;
            }
            else if (p == "scale")
            {
                return width / scale;
            }
            else if (p == "margin")
            {
                // values[1] is read only here, through its string form, so any value whose
                // ToString gives one of these names works. Negative margins of half the handle
                // width push the handle outward to centre it on its edge or corner. At scale 2
                // each offset is -9 / 2 / 2 = -2.25.
                switch (values[1].ToString())
                {
                    case "NorthWest":
                        return new Thickness(-width / 2 / scale, -width / 2 / scale, 0, 0);
                    case "SouthWest":
                        return new Thickness(-width / 2 / scale, 0, 0, -width / 2 / scale);
                    case "SouthEast":
                        return new Thickness(0, 0, -width / 2 / scale, -width / 2 / scale);
                    case "NorthEast":
                        return new Thickness(0, -width / 2 / scale, -width / 2 / scale, 0);
                    case "North2":
                        return new Thickness(0, -width / 2 / scale, 0, 0);
                    case "South2":
                        return new Thickness(0, 0, 0, -width / 2 / scale);
                    case "East2":
                        return new Thickness(0, 0, -width / 2 / scale, 0);
                    case "West2":
                        return new Thickness(-width / 2 / scale, 0, 0, 0);
                    case "Rotate":
                        return new Thickness(0, -20 / scale, 0, 0);
                    default:
                        return new Thickness(-8 / scale);
                }
            }
            // An unrecognised or missing parameter returns null.
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
