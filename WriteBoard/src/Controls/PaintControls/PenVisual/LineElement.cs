/*
 * Turns a recorded freehand stroke into one filled outline. The points are smoothed into cubic
 * Bézier segments and widened by a round-capped pen. The last EndArrowCount points become a run of
 * trapezoids that narrow step by step. The constructor does all the work in order: it calls
 * Control1 for the control points, builds the body, lets GetEnd union the taper onto it, and then
 * shifts the result so its bounding box starts at the local origin. Draw fills that cached
 * outline, and GetProperty copies the constructor's inputs back out as a PropertyVisualLine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;
using WriteBoard.Common;
using System.Linq;
using System.Globalization;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class LineElement : BaseElement
    {
        /// <summary>
        /// When true the fill uses the pen colour at alpha 128, giving a half-transparent
        /// highlighter stroke.
        /// </summary>
        public bool IsLight = false;

        /// <summary>
        /// Finished outline in local coordinates, with its top-left bound at (0,0); Draw fills it
        /// without a pen.
        /// </summary>
        private PathGeometry drawGeometry;
        /// <summary>
        /// Number of trailing points drawn as the tapered tail instead of as part of the smoothed
        /// body.
        /// </summary>
        int EndArrowCount=0;
        System.Windows.Media.SolidColorBrush[] bs = new System.Windows.Media.SolidColorBrush[] { Brushes.Red, Brushes.Blue, Brushes.White, Brushes.Green };
        public LineElement(double _width, System.Windows.Media.Color color, List<Point> l,bool highlight,string _clip,int eac)
        {
            EndArrowCount = eac;
            IsLight = highlight;
            PenThickness = _width;
            PenColor = color;

            // Points are copied into a new list and stay in the caller's absolute coordinates;
            // only the geometry is shifted later.
            PointList = new List<Point>();
            foreach (Point p in l)
            {
                PointList.Add(new Point(p.X, p.Y)); 
            }
            // Holds two control points per input point, in order: controls[2i] enters point i and
            // controls[2i+1] leaves it.
            List<Point> controls = new List<Point>();

            for (int i = 0; i < PointList.Count; i++)
            {
                controls.AddRange(Control1(PointList, i));
            }

            if (IsLight)
            {
                mybrush = new SolidColorBrush(Color.FromArgb((byte)128, PenColor.R, PenColor.G, PenColor.B));
            }
            else
                mybrush = new SolidColorBrush(PenColor);
            // Frozen so the brush can no longer change, which lets WPF skip change tracking for
            // it.
            mybrush.Freeze();

            StreamGeometry sg = new StreamGeometry();
            // Round caps and joins make the widened body end in a half circle of radius
            // PenThickness/2, so it meets the first taper trapezoid, which also starts at full
            // width, without a notch.
            mypen = new System.Windows.Media.Pen()
            {
                EndLineCap = System.Windows.Media.PenLineCap.Round,
                StartLineCap = System.Windows.Media.PenLineCap.Round,
                LineJoin = System.Windows.Media.PenLineJoin.Round,
                Thickness = PenThickness,
                Brush = mybrush
            };
           Geometry curpg = null;
            //头尾
            if (PointList.Count <= EndArrowCount)
            {
                // With no room for a body only a dot at the first point is drawn before the taper;
                // PointList.First throws on an empty list, so at least one point is required.
                curpg = new EllipseGeometry(PointList.First(), PenThickness / 2, PenThickness / 2);
                GetEnd(PointList.Count, ref curpg);
            }
            else if (PointList.Count < EndArrowCount + 3)
            {
                using (StreamGeometryContext ctx = sg.Open())
                {
                    ctx.BeginFigure(PointList[0], false, false);

                    // The body runs from point 0 to point Count - EndArrowCount; with 5 points and
                    // EndArrowCount 3 it stops at point 2, where the taper begins.
                    for (int i = 1; i < PointList.Count - EndArrowCount + 1; i++)
                    {
                        ctx.LineTo(PointList[i], true, true);
                    }
                }
                // Widening with mypen turns the zero-width centre line into a fill area as wide as
                // the pen.
                curpg = sg.GetWidenedPathGeometry(mypen);
                GetEnd(EndArrowCount, ref curpg);
            }
            else
            {
                using (StreamGeometryContext ctx = sg.Open())
                {
                    ctx.BeginFigure(PointList[0], false, false);

                    for (int i = 1; i < PointList.Count - EndArrowCount + 1; i++)
                    {
                        // Segment i uses the leaving control of point i-1 (index 2i-1) and the
                        // entering control of point i (index 2i); with 10 points and EndArrowCount
                        // 3 this draws segments ending at points 1 through 7.
                        ctx.BezierTo(controls[i * 2 - 1], controls[i * 2], PointList[i], true, true);
                    }
                }
                curpg = sg.GetWidenedPathGeometry(mypen);
                GetEnd(EndArrowCount, ref curpg);
            }
            // Bounds are taken after the taper is merged so the box covers the whole stroke.
            Rect rect = curpg.Bounds;

            MoveX = rect.Left;
            MoveY = rect.Top;
            Height = rect.Height;
            Width = rect.Width;
            // Shifting by the negated top-left puts the stroke in local coordinates while MoveX
            // and MoveY keep the offset; bounds starting at (120,45) become (0,0) with MoveX 120
            // and MoveY 45.
            curpg.Transform = new TranslateTransform(0 - MoveX, 0 - MoveY);
            // Union with an empty PathGeometry yields a PathGeometry with the same filled area as
            // curpg, the type drawGeometry holds.
            drawGeometry = Geometry.Combine(curpg, new PathGeometry(), GeometryCombineMode.Union, null);
            // An empty clip string makes the clip the stroke's own outline; any other string is
            // parsed as path markup by the shared converter and turned into a PathGeometry the
            // same way.
            if (_clip == "")
            {
                PathGeometryClip = Geometry.Combine(curpg, new PathGeometry(), GeometryCombineMode.Union, null);
                
            }
            else
                PathGeometryClip = Geometry.Combine((StreamGeometry)Utility.StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
        }
        /// <summary>
        /// Unions the tapered tail onto curpg over the last count points (EndArrowCount, or every
        /// point if there are fewer). Width drops by PenThickness / count per segment and a circle
        /// at each later point rounds the joint. With count 3 and thickness 6 the widths go 6 to 4,
        /// then 4 to 2, and circles of radius 2 and 1 sit on the last two points.
        /// </summary>
        private void GetEnd(int cc, ref Geometry curpg)
        {
            int count = 0;
            if (PointList.Count < EndArrowCount)
            {
                count = PointList.Count;
            }
            else
                count = EndArrowCount;
            double dic = PenThickness / count;

            int tmppenth = count;
            for (int i = PointList.Count - count; i < PointList.Count - 1; i++)
            {
                curpg = Geometry.Combine(curpg, GetGeometry(PointList[i],
                    PointList[i + 1], tmppenth * dic, (tmppenth - 1) * dic), GeometryCombineMode.Union, null);
                curpg = Geometry.Combine(curpg, new EllipseGeometry(PointList[i + 1],
                    (tmppenth - 1) * dic / 2, (tmppenth - 1) * dic / 2), 
                    GeometryCombineMode.Union, null);
                tmppenth--;
            }
        }

        /// <summary>
        /// Fills the local-space outline with mybrush and no pen, because the outline already
        /// includes the stroke width.
        /// </summary>
        public override void Draw(System.Windows.Media.DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

        /// <summary>
        /// Snapshots the element as a PropertyVisualLine carrying the same inputs the constructor
        /// takes (points, thickness, colour, EndArrowCount, highlight flag, clip text) plus
        /// placement, transform and layering.
        /// </summary>
        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualLine a = new PropertyVisualLine
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                penColor = Utility.MyMath.Color2string(PenColor),
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                penThickness = this.PenThickness,
                EndArrowCount = this.EndArrowCount,
                IsLight = this.IsLight,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                TopMost=this.TopMost,
                ZIndex=this.Zindex 
            };
            // A new list is built so later edits to either list do not affect the other; the
            // points are still absolute.
            a.PointList = new List<Point>();
            foreach (Point p in PointList)
                a.PointList.Add(new Point(p.X, p.Y));
            return a; 
        }
        #region 鼠标画的线条的圆滑算法

        /// <summary>
        /// 计算贝塞尔曲线控制点
        /// </summary>
        /// <param name="list">点集合</param>
        /// <param name="n">当前点所在的集合的序列值</param>
        public List<Point> Control1(List<Point> list, int n)
        {
            // Takes the midpoints of the two segments touching point n (the point itself at either
            // end of the list). It slides both by the vector that moves their midpoint onto
            // list[n], then cuts their distance from list[n] to 60%. For (0,0),(10,0),(10,10) and
            // n 1: midpoints (5,0),(10,5) shift by (2.5,-2.5) and end as (8.5,-1.5) entering and
            // (11.5,1.5) leaving. Both lie on one line through the point, so the curve passes
            // through it without a corner.
            List<Point> pathPoints = new List<Point>() { new Point(), new Point() };
            if (n == 0)
            {
                pathPoints[0] = list[0];
            }
            else
            {
                pathPoints[0] = Average(list[n - 1], list[n]);
            }

            if (n == (list.Count - 1))
            {
                pathPoints[1] = list[list.Count - 1];
            }
            else
            {
                pathPoints[1] = Average(list[n], list[n + 1]);
            }

            Point m = Average(pathPoints[0], pathPoints[1]);

            Point mc = Sub(list[n], m);
            pathPoints[0] = Mul(Add(pathPoints[0], mc), list[n], 0.6);
            pathPoints[1] = Mul(Add(pathPoints[1], mc), list[n], 0.6);

            return pathPoints;
        }
        /// <summary>
        /// 取点的中点
        /// </summary>
        public Point Average(Point x, Point y)
        {
            return new Point((x.X + y.X) / 2, (x.Y + y.Y) / 2);
        }
        /// <summary>
        /// 两个点进行相加
        /// </summary>
        public Point Add(Point x, Point y)
        {
            return new Point(x.X + y.X, x.Y + y.Y);
        }
        /// <summary>
        /// x点减去y点
        /// </summary>
        public Point Sub(Point x, Point y)
        {
            return new Point(x.X - y.X, x.Y - y.Y);
        }
        /// <summary>
        /// 缩放点
        /// </summary>
        public Point Mul(Point x, Point y, double d)
        {
            // Result is y + d·(x − y): the point on the way from y toward x at fraction d of the
            // distance.
            Point m = Sub(x, y);
            m = new Point(m.X * d, m.Y * d);
            m = Add(y, m);
            return m;
        }

        #endregion
        /// <summary>
        /// Builds a closed, filled quadrilateral around segment p1→p2, w wide across p1 and w2 wide
        /// across p2, by offsetting each end half its width to both sides.
        /// </summary>
        private Geometry GetGeometry(Point p1, Point p2, double w, double w2)
        {
            Point p3 = new Point();//线段p1和p2的垂直线
            Point p4 = new Point();
            Point p5 = new Point();
            Point p6 = new Point();
            // Vertical and horizontal segments are offset along the other axis; identical points
            // also take this first branch, so the general case is only reached when the X values
            // differ.
            if (p1.X == p2.X)
            {
                p3.X = p1.X - w / 2; p3.Y = p1.Y;
                p4.X = p1.X + w / 2; p4.Y = p1.Y;
                p5.X = p2.X + w2 / 2; p5.Y = p2.Y;
                p6.X = p2.X - w2 / 2; p6.Y = p2.Y;
            }
            else if (p1.Y == p2.Y)
            {
                p3.Y = p1.Y + w / 2; p3.X = p1.X;
                p4.Y = p1.Y - w / 2; p4.X = p1.X;
                p5.Y = p2.Y - w2 / 2; p5.X = p2.X;
                p6.Y = p2.Y + w2 / 2; p6.X = p2.X;
            }
            else
            {
                // (-c1, c2) is perpendicular to the segment direction (c2, c1), so p3/p6 and p4/p5
                // land on opposite sides and the vertex order p3, p4, p5, p6 goes around the shape
                // without crossing.
                double d1 = Utility.MyMath.GetPointsLenth(p1, p2);
                double c1 = (p2.Y - p1.Y) / d1;
                double c2 = (p2.X - p1.X) / d1;


                p3.X = p1.X - c1 * w / 2; p3.Y = p1.Y + c2 * w / 2;
                p4.X = p1.X + c1 * w / 2; p4.Y = p1.Y - c2 * w / 2;
                p5.X = p2.X + c1 * w2 / 2; p5.Y = p2.Y - c2 * w2 / 2;
                p6.X = p2.X - c1 * w2 / 2; p6.Y = p2.Y + c2 * w2 / 2;
            }
            StreamGeometry pg = new StreamGeometry();
            using (StreamGeometryContext ctx = pg.Open())
            {
                ctx.BeginFigure(p3, true, true);
                ctx.LineTo(p4, true, false);
                ctx.LineTo(p5, true, false);
                ctx.LineTo(p6, true, false);
            }
            return pg;
        }
    }
}
