/*
 * Represents a drawn angle: two straight rays that meet at a vertex. The points are stored in
 * board coordinates and rendered inside a local box. The constructor builds and freezes the pen
 * and brush, then calls GetPath. GetPath sizes the element, moves the three points into local
 * coordinates, widens the start–center–end polyline into a filled outline and sets the clip
 * region. Draw only fills that stored outline, and GetProperty copies points, bounds, clip and
 * transform into a PropertyVisualAngle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class AngleElement : BaseElement
    {
        private Point _StartPoint;

        private Point _EndPoint;

        private Point _CenterPoint;

        /// <summary>
        /// Label anchor in local coordinates, set by GetPath between the two rays and then nudged
        /// up and left.
        /// </summary>
        private Point labCenter;


        /// <summary>
        /// Filled outline of both rays in local coordinates, rebuilt by GetPath and painted by
        /// Draw.
        /// </summary>
        private PathGeometry drawGeometry = null;

        public Point CenterPpoint { get => _CenterPoint; set => _CenterPoint = value; }
        public Point EndPoint { get => _EndPoint; set => _EndPoint = value; }
        public Point StartPoint { get => _StartPoint; set => _StartPoint = value; }


        public AngleElement(double _width, Color color, Point _start, Point _center, Point _end, string _clip)
        {
            PenThickness = _width;
            PenColor = color;
            StartPoint = _start;
            EndPoint = _end;
            CenterPpoint = _center;

            // The pen must exist before GetPath runs, because its thickness and round caps and
            // joins shape the widened outline.
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = _width,
                Brush = new SolidColorBrush(color)
            };


            mybrush = new SolidColorBrush(color);

            // Frozen brushes and pens can no longer be modified, which is required before they are
            // shared with rendering.
            mypen.Freeze();
            mybrush.Freeze();


            GetPath(_clip);
        }

        private void GetPath(string clip)
        {
            List<double> Xs = new List<double>() { StartPoint.X, EndPoint.X, CenterPpoint.X };
            List<double> Ys = new List<double>() { StartPoint.Y, EndPoint.Y, CenterPpoint.Y };

            // The box origin is the smallest coordinate minus half the pen width, so the round
            // caps fit. For example, start (100,40), center (20,40), end (20,120) with thickness 4
            // gives origin (18,38), Width 84 and Height 84.
            double OwidthX = Xs.Min() - PenThickness / 2;
            double OwidthY = Ys.Min() - PenThickness / 2;


            Width = Xs.Max() - OwidthX + PenThickness / 2;
            Height = Ys.Max() - OwidthY + PenThickness / 2;

            MoveX = OwidthX;
            MoveY = OwidthY;
            // In that example the local points become start (82,2), center (2,2) and end (2,82).
            Point _start = new Point(StartPoint.X - OwidthX, StartPoint.Y - OwidthY);
            Point _center = new Point(CenterPpoint.X - OwidthX, CenterPpoint.Y - OwidthY);
            Point _end = new Point(EndPoint.X - OwidthX, EndPoint.Y - OwidthY);


            double angle1 = Math.Atan2(StartPoint.Y - CenterPpoint.Y, StartPoint.X - CenterPpoint.X);

            double sin1 = Math.Sin(angle1);
            double cos1 = Math.Cos(angle1);

            // a1 and a2 lie 12 units out along each ray, and l1 and l2 lie 50 units out.
            Point a1 = new Point(_center.X + 12 * cos1, _center.Y + 12 * sin1);

            double angle2 = Math.Atan2(EndPoint.Y - CenterPpoint.Y, EndPoint.X - CenterPpoint.X);

            double sin2 = Math.Sin(angle2);
            double cos2 = Math.Cos(angle2);

            Point a2 = new Point(_center.X + 12 * cos2, _center.Y + 12 * sin2);

            Point l1 = new Point(_center.X + 50 * cos1, _center.Y + 50 * sin1);

            Point l2 = new Point(_center.X + 50 * cos2, _center.Y + 50 * sin2);


            // In the example l1 is (52,2) and l2 is (2,52), so the anchor starts at (27,27).
            labCenter = new Point((l1.X + l2.X) / 2, (l1.Y + l2.Y) / 2);

            a1.X = (int)a1.X;
            a1.Y = (int)a1.Y;

            a2.X = (int)a2.X;
            a2.Y = (int)a2.Y;

            // When the two near points sit on almost the same row but apart sideways, as for rays
            // pointing left and right, the label moves further up and left. Otherwise, as in the
            // example where a1 (14,2) and a2 (2,14) differ by 12 in y, it moves by (-15,-13) to
            // (12,14).
            if (Math.Abs(a1.Y - a2.Y) < 8 && Math.Abs(a1.X - a2.X)>10)
            {
                labCenter.Y -= 30;
                labCenter.X -= 20;
            }
            else
            {
                labCenter.Y -= 13;
                labCenter.X -= 15;
            }

            // A single open figure start→center→end lets the vertex get the pen's round join
            // instead of two separate caps.
            PathGeometry pg = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint = _start,
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(_center,true),
                            new LineSegment(_end,true),
                        }
                    }
                }
            };

            // Union with an empty geometry turns the widened outline into one merged region, so
            // the overlapping parts at the vertex fill as a single shape.
            drawGeometry = Geometry.Combine(pg.GetWidenedPathGeometry(mypen), new PathGeometry(), GeometryCombineMode.Union, null);

            // An empty clip string reuses the widened outline; otherwise the string is parsed as
            // geometry markup and merged the same way.
            if (clip == "")
                PathGeometryClip = Geometry.Combine(pg.GetWidenedPathGeometry(mypen) , new PathGeometry() , GeometryCombineMode.Union , null);
            else
                PathGeometryClip = Geometry.Combine(
                    (StreamGeometry)StaticClass.geometryConverter.ConvertFromString(clip),
                    new RectangleGeometry(), GeometryCombineMode.Union, null);

        }


        /// <summary>
        /// The outline already includes the pen width, so it is filled with the brush and drawn
        /// without a pen.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }



        /// <summary>
        /// The clip is written with a fixed culture so the number format in the text doesn't depend
        /// on the machine's settings.
        /// </summary>
        public override PropertyVisualBase GetProperty()
        {
            var attr = new PropertyVisualAngle()
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,

                penColor = MyMath.Color2string(PenColor),
                penThickness = PenThickness,

                StartPoint = StartPoint,
                EndPoint = EndPoint,
                CenterPoint = CenterPpoint,
                TopMost = TopMost,
                ZIndex = Zindex
            };
            return attr;
        }


        #region CLASS FUNCTIONS

        #region IDisposable Support

        /// <summary>
        /// disposedValue turns repeated calls into no-ops, and base resources are released only
        /// when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                }

                disposedValue = true;
            }
        }
        #endregion
        #endregion

    }
}
