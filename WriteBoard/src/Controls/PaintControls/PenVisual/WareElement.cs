/*
 * Builds a finished wave-pen stroke from a list of points as a chain of cubic Bézier loops. Each
 * loop advances a fixed step of five pen widths from a running position toward the next recorded
 * point. The chain is widened with a round pen into a filled outline and shifted so that its
 * padded bounding box starts at the origin. MoveX, MoveY, Width and Height record where that box
 * sat, padded by half the pen width on each side. Draw fills the cached outline, and GetProperty
 * copies state, points and a culture-fixed clip string into a PropertyVisualWare.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class WareElement : BaseElement
    {
        private PathGeometry drawGeometry;

        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                    // Clears the segments and drops the reference after the base cleanup;
                    // disposedValue makes repeat calls do nothing.
                    if (pathCollection != null) pathCollection.Clear();
                    pathCollection = null;
                }
                disposedValue = true;
            }
        }

        private PathSegmentCollection pathCollection = new PathSegmentCollection();

        public WareElement(double _width, Color color, List<Point> l, string _clip)
        {
            PenThickness = _width;
            PenColor = color;
            PointList = new List<Point>();
            // Copies the points into a new list, so later changes to the caller's list do not
            // alter this element.
            foreach (Point p in l)
                PointList.Add(new Point(p.X, p.Y));

            mybrush = new SolidColorBrush(color);

            StreamGeometry geometry = new StreamGeometry();
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = _width
            };

            PathGeometry pg = new PathGeometry();
            // With fewer than two points, the constructor stops here, before any geometry, bounds
            // or clip is set.
            if (PointList.Count < 2) return;
            // Start Point
            Point q = PointList[0];

            double penWidth = PenThickness;
            // The step length is a and the sideways control offset is b; for example, width 2
            // gives a=10 and b=5.
            double a = penWidth * 5;
            double b = penWidth * 2.5;

            foreach (Point p in PointList)
            {
                // A point that coincides with the running position has no direction, so it is
                // skipped; the first point always matches q and is therefore always skipped.
                if (q == p) continue;

                // Draw from the last point to the current point.
                double theta = Math.Atan2(q.Y - p.Y, q.X - p.X); // get angle
                double dx = p.X - q.X;
                double dy = p.Y - q.Y;

                double sinTheta = Math.Sin(theta);
                double cosTheta = Math.Cos(theta);
                // Moves the running position by exactly one step toward p, however far away p is.
                // Example: q=(0,0), p=(100,0) and a=10 give theta=π, and q becomes (10,0).
                q.X -= a * Math.Cos(theta);
                q.Y -= a * Math.Sin(theta);

                // d2 = (x1, y1) = results
                // d1 = (x0, y0) = q
                // t1 = (0, -width / 2d) = (dx / a * b, - dy / a * b)
                // t2 = (0, width / 2d) = (dx / a * b, dy / a * b)

                Point d2 = new Point(q.X, q.Y);
                // Both control points lie b back along the path from the new end and b to either
                // side of it. Continuing the example with b=5, c1=(5,-5) and c2=(5,5), which gives
                // one S-shaped wiggle from (0,0) to (10,0).
                Point c1 = new Point(q.X + b * cosTheta - b * sinTheta, q.Y + b * sinTheta + b * cosTheta);
                Point c2 = new Point(q.X + b * cosTheta + b * sinTheta, q.Y - b * cosTheta + b * sinTheta);
                pathCollection.Add(new BezierSegment(c1, c2, d2, true));
            }

            mypen.Thickness = penWidth;
            // If every point coincided with the running position, no segments exist and no
            // geometry, bounds or clip is produced.
            if (pathCollection.Count == 0) return;
            pg.Figures = new PathFigureCollection
            {
                new PathFigure
                {
                    StartPoint = PointList[0],
                    IsClosed = false,
                    Segments = pathCollection
                }
            };
            Rect pgBound = pg.Bounds;
            // Pads the bounds by half the pen width. Example: bounds at (0,-5) of size 10×10 with
            // pen 2 give MoveX=-1, MoveY=-6 and Width=Height=12.
            MoveX = pgBound.Left - PenThickness / 2;
            MoveY = pgBound.Top - PenThickness / 2;
            Height = pgBound.Height + PenThickness;
            Width = pgBound.Width + PenThickness;
            // Shifts the curve so the padded box's top-left lands at (0,0), placing the widened
            // outline within 0..Width and 0..Height.
            pg.Transform = new TranslateTransform(0 - MoveX, 0 - MoveY);
            // A union with an empty geometry turns the widened outline into a single PathGeometry,
            // which is cached for Draw.
            drawGeometry = Geometry.Combine(pg.GetWidenedPathGeometry(mypen),new PathGeometry(),GeometryCombineMode.Union,null);

            // An empty clip string makes the clip the stroke's own outline; otherwise the string
            // is parsed and merged into a single geometry.
            if (_clip == "")
            {
                PathGeometryClip = Geometry.Combine(pg.GetWidenedPathGeometry(mypen), new PathGeometry(),GeometryCombineMode.Union, null);
            }
            else
                PathGeometryClip = Geometry.Combine(
                                                (StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip),
                                                new RectangleGeometry(),
                                                GeometryCombineMode.Union,
                                                null);
        }

        public override void Draw(DrawingContext dc)
        {
            // The outline is already widened, so it is filled with the brush and no pen is used.
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

        public override PropertyVisualBase GetProperty()
        {
            // The clip is formatted with a fixed culture, so its number format does not depend on
            // the machine's locale settings.
            PropertyVisualWare propertyWare = new PropertyVisualWare
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB")),
                penColor = MyMath.Color2string(PenColor),
                penThickness = PenThickness,
                ZIndex = Zindex,
            };


            // Point copies go into a new list, so the snapshot does not share the element's list.
            propertyWare.PointList = new List<Point>();

            foreach (Point point in PointList)
            {
                propertyWare.PointList.Add(new Point(point.X, point.Y));
            }

            return propertyWare;
        }
    }
}
