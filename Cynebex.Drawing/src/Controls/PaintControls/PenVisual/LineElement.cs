/*
 * Builds a finished freehand stroke as one filled shape. The constructor copies the points and
 * gets two Bézier control points per point from Control1. It strokes the body with a round pen,
 * widens it into an outline, and unions a tapered tail from GetEnd and GetGeometry over the last
 * EndArrowCount points. The shape is then moved so its bounding box starts at the origin, with
 * MoveX and MoveY keeping the offset, and it serves both for Draw and as the default clip.
 * GetProperty copies this state back out into a PropertyVisualLine.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class LineElement : BaseElement
    {
        /// <summary>
        /// Set from the highlight argument and copied out by GetProperty, so the half-transparent
        /// style can be rebuilt later.
        /// </summary>
        public bool IsLight;
        SolidColorBrush[] bs = new SolidColorBrush[] { Brushes.Red, Brushes.Blue, Brushes.White, Brushes.Green };
        private PathGeometry drawGeometry;
        /// <summary>
        /// Number of trailing points that form the tapered end rather than the main body; it also
        /// picks which of the three shapes the constructor builds.
        /// </summary>
        private int EndArrowCount;

        public LineElement(double _width, Color color, List<Point> l, bool highlight, string _clip, int eac)
        {
            this.EndArrowCount = eac;
            this.IsLight = highlight;
            PenThickness = _width;
            PenColor = color;
            // A new list is built so later changes to the caller's list don't affect this element.
            PointList = new List<Point>();
            foreach (var item in l)
            {
                PointList.Add(new Point(item.X, item.Y));
            }

            List<Point> pointControlList = new List<Point>();
            // Each point adds two entries, so point i owns entry 2i (its incoming control) and
            // 2i+1 (its outgoing control).
            for (int i = 0; i < PointList.Count; i++)
            {
                pointControlList.AddRange(Control1(PointList, i));
            }


            if (highlight)
            {
                // Highlight strokes keep the colour but use alpha 128, about half opacity.
                mybrush = new SolidColorBrush(Color.FromArgb(128, color.R, color.G, color.B));
            }
            else
            {
                mybrush = new SolidColorBrush(color);
            }
            mybrush.Freeze();
            StreamGeometry streamGeometry = new StreamGeometry();
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = _width,
                Brush = mybrush
            };
            Geometry pg = null;

            // With no more points than tail steps there is no body: a dot the width of the pen
            // goes at the first point and GetEnd tapers over all points. First needs at least one
            // point here.
            if (PointList.Count <= EndArrowCount)//点没有线端数多
            {
                pg = new EllipseGeometry(PointList.First(), PenThickness / 2, PenThickness / 2);
                GetEnd(PointList.Count, ref pg);
            }
            else if (PointList.Count < EndArrowCount + 3)  //点数太少就必须画成直线
            {
                // One or two points more than EndArrowCount draw the body as straight lines. For
                // example, EndArrowCount 3 and 5 points give lines to points 1 and 2, since the
                // loop stops at index Count − EndArrowCount, and the tail covers points 2 to 4.
                using (StreamGeometryContext geometryContext = streamGeometry.Open())
                {
                    // The figure is neither filled nor closed, because only the pen outline is
                    // used after widening.
                    geometryContext.BeginFigure(PointList[0], false, false);
                    for (int i = 1; i < PointList.Count - EndArrowCount + 1; i++)
                    {
                        geometryContext.LineTo(PointList[i], true, true);
                    }
                }
                // Widening turns the stroke into a fillable outline with the pen's round caps and
                // joins, which is why Draw fills it without a pen.
                pg = streamGeometry.GetWidenedPathGeometry(mypen);
                GetEnd(EndArrowCount, ref pg);
            }
            else  //画出普通线形
            {
                using (StreamGeometryContext geometryContext = streamGeometry.Open())
                {
                    geometryContext.BeginFigure(PointList[0], false, false);
                    for (int i = 1; i < PointList.Count - EndArrowCount + 1; i++)
                    {
                        // The segment to point i uses the outgoing control of point i − 1 (entry
                        // 2i − 1) and the incoming control of point i (entry 2i).
                        geometryContext.BezierTo
                            (pointControlList[i * 2 - 1], pointControlList[i * 2], PointList[i], true, true);
                    }
                }
                pg = streamGeometry.GetWidenedPathGeometry(mypen);
                GetEnd(EndArrowCount, ref pg);
            }
            // The bounds already include the tail, so translating by their top-left corner puts
            // the whole shape at the origin while MoveX and MoveY record where it was.
            Rect rect = pg.Bounds;
            MoveX = rect.Left;
            MoveY = rect.Top;
            Height = rect.Height;
            Width = rect.Width;
            pg.Transform = new TranslateTransform(-MoveX, -MoveY);
            // A union with an empty geometry yields a PathGeometry of pg with its translation.
            drawGeometry = Geometry.Combine(pg, new PathGeometry(), GeometryCombineMode.Union, null);
            // An empty clip string makes the clip the stroke itself; otherwise the given path text
            // is parsed and turned into a PathGeometry the same way.
            if (_clip == "")
            {
                PathGeometryClip = Geometry.Combine(pg, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }

        }
        /// <summary>
        /// 画箭头部分代码
        /// </summary>
        /// <param name="cc">末端线条段数</param>
        /// <param name="curpg">几何图形</param>
        private void GetEnd(int cc, ref Geometry curpg)
        {
            // count is the smaller of the point count and EndArrowCount, and the pen thickness is
            // cut into count equal steps. For example, thickness 6 and count 3 give w = 2: the
            // segment before last narrows from 6 to 4 with a joint circle of radius 2, and the
            // last narrows from 4 to 2 with a circle of radius 1 on the final point.
            int count = 0;
            if (PointList.Count < EndArrowCount) count = PointList.Count;
            else count = EndArrowCount;
            double w = PenThickness / count;
            int c = count;
            for (int i = PointList.Count - count; i < PointList.Count - 1; i++)
            {
                curpg = Geometry.Combine(curpg, GetGeometry(PointList[i], PointList[i + 1], c * w, (c - 1) * w), GeometryCombineMode.Union, null);
                // Circles at each joint round off the notches between neighbouring trapezoids.
                curpg = Geometry.Combine(curpg, new EllipseGeometry(PointList[i + 1], (c - 1) * w / 2, (c - 1) * w / 2), GeometryCombineMode.Union, null);
                c--;
            }
        }
        public override void Draw(DrawingContext dc)
        {
            // Filled with no pen, because drawGeometry is already the widened outline.
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }
        public override PropertyVisualBase GetProperty()
        {
            // Copies the points so the property object doesn't share this element's list.
            List<Point> l = new List<Point>();
            foreach (var item in PointList)
            {
                l.Add(new Point(item.X, item.Y));
            }
            // The clip is written with the fixed en-GB culture, so its number format doesn't
            // depend on the current thread culture.
            return new PropertyVisualLine
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                penColor = MyMath.Color2string(PenColor),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                penThickness = PenThickness,
                EndArrowCount = EndArrowCount,
                IsLight = IsLight,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                PointList = l,
                TopMost=TopMost,
                ZIndex=Zindex
            };
        }
        /// <summary>
        /// Returns the incoming and outgoing control points for point n. First, it takes the
        /// midpoints to each neighbour, using the point itself at either end. It then shifts both
        /// so their average lands on point n and pulls them 60% toward it. For example, with (0,0),
        /// (10,0), (10,10) and n = 1, the midpoints (5,0) and (10,5) shift by (2.5,−2.5) and end at
        /// (8.5,−1.5) and (11.5,1.5).
        /// </summary>
        public List<Point> Control1(List<Point> list, int n)
        {
            List<Point> cList = new List<Point>() { new Point(), new Point() };
            if (n == 0)//rule one
                cList[0] = list[0];
            else
                cList[0] = Average(list[n - 1], list[n]);
            if (n == list.Count - 1)
                cList[1] = list[list.Count - 1];
            else
                cList[1] = Average(list[n], list[(n + 1)]);

            //rule two            
            Point avg = Average(cList[0], cList[1]);
            var ex = Sub(list[n], avg);
            cList[0] = Mul(Add(cList[0], ex), list[n], 0.6);
            cList[1] = Mul(Add(cList[1], ex), list[n], 0.6);
            return cList;
        }
        public Point Average(Point x, Point y)
        {
            return new Point((x.X + y.X) / 2, (x.Y + y.Y) / 2);
        }
        public Point Add(Point x, Point y)
        {
            return new Point(x.X + y.X, x.Y + y.Y);
        }
        public Point Sub(Point x, Point y)
        {
            return new Point(x.X - y.X, x.Y - y.Y);
        }
        /// <summary>
        /// Linear interpolation y + (x − y) × d, so d = 0 gives y and d = 1 gives x.
        /// </summary>
        public Point Mul(Point x, Point y, double d)
        {
            Point c = Sub(x, y);
            c = new Point(c.X * d, c.Y * d);
            c = Add(y, c);
            return c;
        }

        /// <summary>
        /// Returns a filled quadrilateral along p1→p2 that is w wide at p1 and w2 wide at p2, with
        /// its end edges at right angles to the segment.
        /// </summary>
        private Geometry GetGeometry(Point p1, Point p2, double w, double w2)
        {
            Point P1, P2, P3, P4;
            P1 = new Point();
            P2 = new Point();
            P3 = new Point();
            P4 = new Point();
            // Equal points also land in this branch, so the general branch never divides by a zero
            // length.
            if (p1.X == p2.X)
            {
                P1.X = p1.X - w / 2;
                P1.Y = p1.Y;
                P2.X = p1.X + w / 2;
                P2.Y = p1.Y;
                P3.X = p2.X + w2 / 2;
                P3.Y = p2.Y;
                P4.X = (p2.X - w2 / 2);
                P4.Y = p2.Y;
            }
            else if (p1.Y == p2.Y)
            {
                P1.Y = p1.Y + w / 2;
                P1.X = p1.X;
                P2.Y = p1.Y - w / 2;
                P2.X = p1.X;
                P3.Y = p2.Y - w2 / 2;
                P3.X = p2.X;
                P4.Y = p2.Y + w2 / 2;
                P4.X = p2.X;
            }
            else
            {
                // (−L, R) is the unit normal of the segment, and each pair of corners sits half
                // the local width to either side of its end.
                double len = MyMath.GetPointsLenth(p1, p2);
                double L = (p2.Y - p1.Y) / len;
                double R = (p2.X - p1.X) / len;
                P1.X = p1.X - L * w / 2;
                P1.Y = p1.Y + R * w / 2;
                P2.X = p1.X + L * w / 2;
                P2.Y = p1.Y - R * w / 2;
                P3.X = p2.X + L * w2 / 2;
                P3.Y = p2.Y - R * w2 / 2;
                P4.X = p2.X - L * w2 / 2;
                P4.Y = p2.Y + R * w2 / 2;
            }
            var streamGeo = new StreamGeometry();
            using (StreamGeometryContext ctx = streamGeo.Open())
            {
                ctx.BeginFigure(P1, true, true);
                ctx.LineTo(P2, true, /* is smoothed */ false);
                ctx.LineTo(P3, true, /* is smoothed */ false);
                ctx.LineTo(P4, true, /* is smoothed */ false);
            }
            return streamGeo;
        }
    }
}
