/*
 * Shows a freehand stroke while it is being drawn, with one child DrawingVisual per finished
 * segment. Each AddPoint appends a point and computes the control points of the point before it
 * with Control1. It then either redraws the tapered tail, or renders one more smoothed Bézier
 * segment into the visual that held the tail and adds a fresh visual for the new tail. The tail
 * spans the last LineEndArrowCount points from the app configuration and is built from GetGeometry
 * trapezoids whose width drops by pen width / count per segment. Pen colour and width come from
 * WinBoardPara, with separate highlighter settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

using WriteBoard.Common;
using WriteBoard.Common.Utility;
using System.Diagnostics;
using System.Windows.Ink;
using System.Windows;


namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewLine : PreviewDrawingVisual
    {
        /// <summary>
        /// Set at construction; picks the highlighter colour and thickness and halves the visual's
        /// opacity.
        /// </summary>
        private readonly bool _isLight;

        /// <summary>
        /// Counts accepted points; with the start point already in PointList it equals the index of
        /// the newest point.
        /// </summary>
        private int currentIndex = 0;
        /// <summary>
        /// Two control points per smoothed point, controls[2k] entering and controls[2k+1] leaving
        /// point k, appended in order as points arrive.
        /// </summary>
        private List<Point> controls = new List<Point>();
        public PreviewLine(Point point, bool isLight)
            : base(point)
        {
            mypen =
                new System.Windows.Media.Pen(new SolidColorBrush(isLight ? WinBoardPara.PenLightColor :  WinBoardPara.PenLineColor),
                    isLight ? WinBoardPara.PenLightThickness : WinBoardPara.PenLineThickness)
                {
                    StartLineCap = System.Windows.Media.PenLineCap.Round,
                    EndLineCap = System.Windows.Media.PenLineCap.Round,
                    LineJoin = System.Windows.Media.PenLineJoin.Round
                };
            // Frozen so the pen shared by every segment and tail cannot change between them.
            mypen.Freeze();
            // Highlighter transparency is applied to the whole visual, not to the brush colour.
            if (isLight)
                this.Opacity = 0.5;
            _isLight = isLight;

            using (DrawingContext dc = dv.RenderOpen())
            {
                // The start point shows as a dot of the pen's width until more points arrive.
                dc.DrawEllipse(mypen.Brush, null, point, mypen.Thickness / 2, mypen.Thickness / 2);
            }

        }



        public override void AddPoint(Point p, bool LastOne = false)
        {
            // PointList must already hold the starting point; with an empty list, or a point equal
            // to the last one, the call does nothing, so repeated positions add no zero-length
            // segments.
            if (PointList.Count == 0 || p == PointList.Last())
                return;
            currentIndex++;

            PointList.Add(p);
            // Controls are computed for the previous point, the latest one whose next neighbour is
            // now known; the newest point gets its controls on the next call.
            controls.AddRange(Control1(PointList, currentIndex - 1));

            // While there are no more points than the tail length, the whole stroke is tail, so
            // only the last child is redrawn in place.
            if (PointList.Count <= AppConfigHelper.curCfg.LineEndArrowCount)
            {
                DrawingVisual dv = (DrawingVisual)Children[Children.Count - 1];
                GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount, dv);
            }
            else
            {
                // Otherwise the last child, which held the old tail, is re-rendered as one body
                // segment and a new child takes over the tail.
                DrawingVisual dv = (DrawingVisual)Children[Children.Count - 1];
                using (DrawingContext dc = dv.RenderOpen())
                {
                    StreamGeometry sg = new StreamGeometry();
                    using (StreamGeometryContext ctx = sg.Open())
                    {
                        // The segment joins point Count - E - 1 to point Count - E, E being
                        // LineEndArrowCount. With E 3 and six points (currentIndex 5) it joins
                        // points 2 and 3 using controls[5], leaving point 2, and controls[6],
                        // entering point 3.
                        ctx.BeginFigure(PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount - 1], false, false);

                        ctx.BezierTo(controls[(currentIndex - (AppConfigHelper.curCfg.LineEndArrowCount)) * 2 + 1],
                            controls[2 * (currentIndex - (AppConfigHelper.curCfg.LineEndArrowCount)) + 2], PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount],
                            true, true);
                    }

                    dc.DrawGeometry(mypen.Brush, null, sg.GetWidenedPathGeometry(mypen));
                }

                // The new tail visual goes last, so the next AddPoint finds it at Children.Count -
                // 1.
                Children.Add(GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount, null));
            }

        }
        /// <summary>
        /// Renders the tail over the last min(count, PointList.Count) points, into dvlast
        /// (replacing its content) or into a new visual. Walking back from the end, step i gets
        /// width dic·(i+1) at its earlier point and dic·i at its later one. With count 3 and pen
        /// width 6, points 3→4 get 6 to 4 and 4→5 get 4 to 2, so the tail starts at full width
        /// where the body ends. On an exception it writes the point count and error to debug output
        /// and returns null.
        /// </summary>
        public DrawingVisual GetEndGeometry(int count,DrawingVisual dvlast=null)
        {
            try
            {
                DrawingVisual dv;
                if (dvlast != null)
                    dv = dvlast;
                else
                    dv = new DrawingVisual();
                int cc;
                if (count < PointList.Count)
                    cc = count;
                else
                    cc = PointList.Count;
                double dic = mypen.Thickness / cc;

                using (DrawingContext dc = dv.RenderOpen())
                {
                    for (int i = 1; i < cc; i++)
                    {
                        dc.DrawGeometry(mypen.Brush, null, GetGeometry(PointList[PointList.Count - i - 1],
                            PointList[PointList.Count - i], dic * (i + 1), dic * i));
                    }

                }
                
                return dv;
            }
            catch (Exception ex)
            {

                Debug.Print("111111111111111111111111   "+PointList.Count.ToString());
                Debug.Print(ex.Message + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Reports the mode set in the constructor; the setter ignores assigned values.
        /// </summary>
        public bool IsLight
        {
            get
            {
                return _isLight;
            }
            set { }

        }

        private void GetEnd(ref Geometry curpg)
        {
            int count = 0;
            if (PointList.Count < AppConfigHelper.curCfg.LineEndArrowCount)
            {
                count = PointList.Count;
            }
            else
                count = AppConfigHelper.curCfg.LineEndArrowCount;
            double dic = mypen.Thickness / count;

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

        #region 鼠标画的线条的圆滑算法

        /// <summary>
        /// 计算贝塞尔曲线控制点
        /// </summary>
        /// <param name="list">点集合</param>
        /// <param name="n">当前点所在的集合的序列值</param>
        public List<Point> Control1(List<Point> list, int n)
        {
            // Same control-point rule as the stroke element: the midpoints of the neighbouring
            // segments are slid so their midpoint lands on list[n], then brought to 60% of their
            // distance from it, giving one entering and one leaving control.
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
            // Returns y + d·(x − y).
            Point m = Sub(x, y);
            m = new Point(m.X * d, m.Y * d);
            m = Add(y, m);
            return m;
        }

        #endregion
        /// <summary>
        /// Quadrilateral around p1→p2, half of w on each side at p1 and half of w2 at p2; vertices
        /// run p3, p4, p5, p6 around the shape so the fill does not cross itself.
        /// </summary>
        private Geometry GetGeometry(Point p1, Point p2, double w, double w2)
        {
            Point p3 = new Point();//线段p1和p2的垂直线
            Point p4 = new Point();
            Point p5 = new Point();
            Point p6 = new Point();
            // Identical points fall into this vertical branch, so the general case below is only
            // reached when the X values differ.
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
                double d1 = MyMath.GetPointsLenth(p1, p2);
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
