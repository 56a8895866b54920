/*
 * Multi-value converter that places an element at the end point of the last segment in a path.
 * values[0] is the segment collection, values[1] and values[2] are doubles, and the parameter
 * "left" or "top" picks the X or Y coordinate. The result is that coordinate minus half the
 * difference of values[1] and values[2]. For example, an end point of (100, 50) with values 30 and
 * 10 gives a half-difference of 10, so "left" returns 90.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls.Animation
{
    public class CurveTargetConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or empty collection makes pathSegment null, which matches neither branch and
            // falls through to 0.
            var pathSegment = (values[0] as PathSegmentCollection)?.LastOrDefault();
            var targetPosition = parameter?.ToString();
            if (pathSegment is LineSegment)
            {
                var halfTargetLengthHeight = ((double)values[1] - (double)values[2]) / 2;
                var point = (pathSegment as LineSegment).Point;
                if (targetPosition == "left")
                {
                    return (object)(point.X - halfTargetLengthHeight);
                }
                else if (targetPosition == "top")
                {
                    return (object)(point.Y - halfTargetLengthHeight);
                }
            }
            else if (pathSegment is PolyBezierSegment)
            {
                var halfTargetLengthHeight = ((double)values[1] - (double)values[2]) / 2;
                // A PolyBezierSegment with no points yields the default Point (0, 0) here, not an
                // exception.
                var point = (pathSegment as PolyBezierSegment).Points.LastOrDefault();
                if (targetPosition == "left")
                {
                    return (object)(point.X - halfTargetLengthHeight);
                }
                else if (targetPosition == "top")
                {
                    return (object)(point.Y - halfTargetLengthHeight);
                }
            }
            // Returned for other segment types, for a missing segment, and for any parameter other
            // than "left" or "top".
            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
