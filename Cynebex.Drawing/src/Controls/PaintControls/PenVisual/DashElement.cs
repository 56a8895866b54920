/*
 * Builds a finished dash stroke from a point list, treating each consecutive pair of points as one
 * separate line piece, and precomputes a filled outline for drawing. The constructor measures the
 * pieces, pads the bounds by half the pen thickness and shifts the geometry into local coordinates
 * at MoveX/MoveY. It then widens the geometry with a round-capped pen and takes the clip either
 * from that outline or from a serialized clip string. Draw only fills the stored outline, and
 * GetProperty copies the element's state, including the clip as text and the original points, into
 * a PropertyVisualDash.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class DashElement : BaseElement
    {
        /// <summary>
        /// Widened outline in local coordinates, built once in the constructor and filled by Draw.
        /// </summary>
        private PathGeometry drawGeometry;

        public DashElement(double _width, Color color, List<Point> l, string _clip)
        {
            PenThickness = _width;
            PenColor = color;
            PointList = new List<Point>();
            foreach (var point in l)
            {
                PointList.Add(new Point(point.X, point.Y));
            }
            mybrush = new SolidColorBrush(color);
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _width,
                Brush = new SolidColorBrush(color)
            };
            var pathFigureCollection = new PathFigureCollection();
            // Points are taken in pairs (0-1, 2-3, ...); with five points the last one gets no
            // piece, though it is still kept in PointList.
            for (var i = 0; i < l.Count - 1; i += 2)
            {
                var value = new PathFigure
                {
                    StartPoint = l[i],
                    Segments = new PathSegmentCollection
                    {
                        new LineSegment(l[i + 1], true)
                    }
                };
                pathFigureCollection.Add(value);
            }
            var pathGeometry = new PathGeometry
            {
                Figures = pathFigureCollection
            };
            var bounds = pathGeometry.Bounds;
            // Padding by half the thickness keeps the round caps inside the box: pieces spanning x
            // 10 to 50 with thickness 4 give MoveX 8 and Width 44.
            MoveX = bounds.Left - PenThickness / 2.0;
            MoveY = bounds.Top - PenThickness / 2.0;
            Height = bounds.Height + PenThickness;
            Width = bounds.Width + PenThickness;
            pathGeometry.Transform = new TranslateTransform(0.0 - MoveX, 0.0 - MoveY);
            // Union with an empty geometry turns the widened result into a single PathGeometry
            // that is filled without any pen.
            drawGeometry = Geometry.Combine(pathGeometry.GetWidenedPathGeometry(mypen), new PathGeometry(), GeometryCombineMode.Union, null);
            if (_clip == "")
            {
                PathGeometryClip = Geometry.Combine(pathGeometry.GetWidenedPathGeometry(mypen), new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                PathGeometryClip = Geometry.Combine((StreamGeometry) StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            // The pen is only needed for widening; Draw fills the outline with mybrush alone.
            mypen = null;
        }

        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

        public override PropertyVisualBase GetProperty()
        {
            // The clip is written with the en-GB culture, whose decimal separator is a dot, and
            // the points are copied into a new list for the snapshot.
            var propertyVisualDash = new PropertyVisualDash
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveY = MoveY,
                MoveX = MoveX,
                Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                penColor = MyMath.Color2string(PenColor),
                penThickness = PenThickness,
                TopMost = TopMost,
                ZIndex = Zindex,
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix
            };
            propertyVisualDash.PointList = new List<Point>();
            foreach (var point in PointList)
            {
                propertyVisualDash.PointList.Add(new Point(point.X, point.Y));
            }
            return propertyVisualDash;
        }
    }
}
