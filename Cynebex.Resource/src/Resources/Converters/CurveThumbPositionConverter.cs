/*
 * Takes a point from either a single Point or the third entry of a PointCollection. Depending on
 * the parameter, it returns the point's X, its Y or the point itself.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class CurveThumbPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string p = (parameter == null) ? null : parameter.ToString();

            System.Windows.Point? val = new System.Windows.Point?();

            if (value is System.Windows.Point)
            {
                val = value as System.Windows.Point?;
            }
            else if (value is System.Windows.Media.PointCollection)
            {
                // A collection with fewer than three points has no index 2, so null is returned
                // before indexing.
                if ((value as System.Windows.Media.PointCollection).Count < 3)
                    return null;
                val = (value as System.Windows.Media.PointCollection)[2];
            }
            if (p == "left")
            {
                if (val.HasValue)
                {
                    Console.WriteLine(val.Value.X);
                    return val.Value.X;
                }
            }
            else if (p == "top")
            {
                if (val.HasValue)
                {
                    Console.WriteLine(val.Value.Y);
                    return val.Value.Y;
                }
            }

            // This line is reached with "left" or "top" only when no point was found, and with any
            // other parameter. The result is the boxed Point, or null when the value was neither
            // type.
            return val;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
