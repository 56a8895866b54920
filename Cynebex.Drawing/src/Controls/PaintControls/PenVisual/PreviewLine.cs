/*
 * Draws a freehand line live as points arrive. The constructor sets up a round pen from
 * WinBoardPara, at half opacity for the highlight style, and draws a dot at the first point. Each
 * AddPoint call appends the point and computes control points for the previous point with
 * Control1. Once there are more points than LineEndArrowCount, it redraws the newest child visual
 * as one Bézier segment and appends a fresh visual holding the tapered tail from GetEndGeometry.
 * Earlier children keep their finished segments and only the last is rewritten; the geometry
 * helpers work as in LineElement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewLine : PreviewDrawingVisual
    {
        /// <summary>
        /// Fixed at construction; IsLight returns it and its setter discards any assigned value.
        /// </summary>
        readonly bool _isLight;
        /// <summary>
        /// Counts accepted points; each call adds controls for point currentIndex − 1, so controls
        /// holds 2 × currentIndex entries.
        /// </summary>
        int currentIndex = 0;
        /// <summary>
        /// Two Bézier control points per point, incoming then outgoing, as returned by Control1.
        /// </summary>
        private List<Point> controls = new List<Point>();
        public PreviewLine(Point point, bool isLight)
            : base(point)
        {
            //设置初始笔画参数，颜色和宽度可以通用
            mypen = new Pen(new SolidColorBrush(isLight ? WinBoardPara.PenLightColor :
                WinBoardPara.PenLineColor), isLight ? WinBoardPara.PenLightThickness :
                WinBoardPara.PenLineThickness)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round
            };
            mypen.Freeze();
            //高亮笔特性添加
            if (isLight)
                Opacity = 0.5;
            _isLight = isLight;
            //使用笔画初始化起始点
            using (var ctx = dv.RenderOpen())
            {
                ctx.DrawEllipse(mypen.Brush, null, point, mypen.Thickness / 2, mypen.Thickness / 2);
            }
        }
        public override void AddPoint(Point p, bool LastOne = false)
        {
            // A point equal to the last one is skipped, since it would make a zero-length segment;
            // so is any call made while the list is empty.
            if (PointList.Count == 0 || p == PointList.Last()) return;
            currentIndex++;
            PointList.Add(p);
            controls.AddRange(Control1(PointList, currentIndex - 1));
            // While the line is no longer than the tail, only the tail in the current last visual
            // is redrawn.
            if (PointList.Count <= AppConfigHelper.curCfg.LineEndArrowCount)
            {
                DrawingVisual v = (DrawingVisual)Children[Children.Count - 1];
                GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount, v);
            }
            else
            {
                using (var dc = ((DrawingVisual)Children[Children.Count - 1]).RenderOpen())
                {
                    StreamGeometry streamGeometry = new StreamGeometry();
                    using (StreamGeometryContext geometryContext = streamGeometry.Open())
                    {
                        // The body grows by one Bézier segment, from point Count −
                        // LineEndArrowCount − 1 to Count − LineEndArrowCount, drawn into the
                        // visual that held the old tail.
                        geometryContext.BeginFigure(PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount - 1], false, false);
                        // With k = currentIndex − LineEndArrowCount, entries 2k+1 and 2k+2 are the
                        // same outgoing-then-incoming pairing LineElement uses for a segment.
                        geometryContext.BezierTo
                            (controls[(currentIndex - AppConfigHelper.curCfg.LineEndArrowCount) * 2 + 1], controls[2 * (currentIndex - AppConfigHelper.curCfg.LineEndArrowCount) + 2], PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount], /* is stroked */ true, /* is smoothed */ true);
                    }
                    var pg = streamGeometry.GetWidenedPathGeometry(mypen);
                    dc.DrawGeometry(mypen.Brush, null, pg);
                }
                // The tail moves into a new last child, which the next call overwrites.
                Children.Add(GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount, null));
            }
        }

        /// <summary>
        /// Draws the tail into dvlast, or into a new visual when none is given. c is the smaller of
        /// count and the point count, and the segment i steps back from the end narrows from w(i+1)
        /// to w·i. For example, thickness 6 and c 3 give w = 2: the last segment goes from 4 to 2
        /// and the one before from 6 to 4. Any exception makes it return null.
        /// </summary>
        public DrawingVisual GetEndGeometry(int count, DrawingVisual dvlast = null)
        {
            try
            {
                DrawingVisual dv;
                if (dvlast == null)
                {
                    dv = new DrawingVisual();
                }
                else
                {
                    dv = dvlast;
                }
                int c;
                if (count >= PointList.Count) c = PointList.Count;
                else c = count;
                double w = mypen.Thickness / c;
                // RenderOpen replaces whatever the visual held, so a reused tail visual is fully
                // redrawn.
                using (var dc = dv.RenderOpen())
                {
                    for (int i = 1; i < c; i++)
                    {
                        dc.DrawGeometry(mypen.Brush, null, GetGeometry(PointList[PointList.Count - i - 1], PointList[PointList.Count - i], w * (i + 1), w * i));
                    }
                }
                return dv;
            }
            catch (Exception)
            {
            }
            return null;
        }

        public bool IsLight
        {
            get
            {
                return _isLight;
            }

            set
            {
            }
        }

        /// <summary>
        /// Unions the same tapering trapezoids and joint circles as LineElement.GetEnd into curpg,
        /// taking the step count from the configured LineEndArrowCount.
        /// </summary>
        private void GetEnd(ref Geometry curpg)
        {
            int count = 0;
            if (PointList.Count < AppConfigHelper.curCfg.LineEndArrowCount) count = PointList.Count;
            else count = AppConfigHelper.curCfg.LineEndArrowCount;
            double w = mypen.Thickness / count;
            int c = count;
            for (int i = PointList.Count - count; i < PointList.Count - 1; i++)
            {
                curpg = Geometry.Combine(curpg, GetGeometry(PointList[i], PointList[i + 1], c * w, (c - 1) * w), GeometryCombineMode.Union, null);
                curpg = Geometry.Combine(curpg, new EllipseGeometry(PointList[i + 1], (c - 1) * w / 2, (c - 1) * w / 2), GeometryCombineMode.Union, null);
                c--;
            }
        }

        /// <summary>
        /// Same control-point rule as LineElement.Control1: neighbour midpoints are shifted onto
        /// point n, then pulled 60% toward it.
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
        /// Interpolates from y toward x by the fraction d.
        /// </summary>
        public Point Mul(Point x, Point y, double d)
        {
            Point c = Sub(x, y);
            c = new Point(c.X * d, c.Y * d);
            c = Add(y, c);
            return c;
        }

        /// <summary>
        /// Filled quadrilateral w wide at p1 and w2 wide at p2, set at right angles to the segment.
        /// </summary>
        Geometry GetGeometry(Point p1, Point p2, double w, double w2)
        {
            Point P1, P2, P3, P4;
            P1 = new Point(); P2 = new Point(); P3 = new Point(); P4 = new Point();
            // Equal points take this branch too, so the general branch never divides by a zero
            // length.
            if (p1.X == p2.X)
            {
                P1.X = p1.X - w / 2;
                P1.Y = p1.Y;
                P2.X = p1.X + w / 2;
                P2.Y = p1.Y;
                P3.X = p2.X + w2 / 2;
                P3.Y = p2.Y;
                P4.X = p2.X - w2 / 2;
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
                ctx.BeginFigure(P1, true, /* is filled */ true);
                ctx.LineTo(P2, true, /* is smoothed */ false);
                ctx.LineTo(P3, true, /* is smoothed */ false);
                ctx.LineTo(P4, true, /* is smoothed */ false);
            }
            return streamGeo;
        }
    }
}
