/*
 * Draws a live pen stroke preview that smooths the points into Bezier segments. Every added point
 * stores two control points for the node before it. Once more than LineEndArrowCount points exist,
 * each move turns the last child visual into one filled Bezier segment and appends a fresh visual
 * for a tail that tapers over the newest points. Finished segments stay as they are, and only the
 * tail is redrawn per move.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary> 异步生成Path
    /// <para>
    /// 由于每个PathSegment不能重复利用，异步时Bezier点连接错误，只能传入全部Points
    /// 或者PathSegment重写克隆方法，Geometry里放入PathSegment+TransformGroup，需要时clone，不需要时移除，可以节约性能
    /// </para>
    /// </summary>
    public class PreviewLineAsyc : PreviewDrawingVisual
    {
        private readonly bool _isLight;

        public PreviewLineAsyc(Point point, bool isLight)
            : base(point)
        {
            // The highlighter variant takes its own color and thickness from WinBoardPara and is
            // shown at half opacity.
            mypen = new Pen(new SolidColorBrush(isLight?WinBoardPara.PenLightColor:WinBoardPara.PenLineColor), isLight?WinBoardPara.PenLightThickness:WinBoardPara.PenLineThickness) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Flat, LineJoin = PenLineJoin.Round };
            if (isLight) Opacity = 0.5;
            _isLight = isLight;
            using (var dc = dv.RenderOpen())
            {
                // A dot of the pen's diameter marks the start, so a tap with no movement still
                // leaves a visible mark.
                dc.DrawEllipse(mypen.Brush, null, point, mypen.Thickness / 2, mypen.Thickness / 2);
            }
        }

        /// <summary> 添加点
        /// </summary>
        /// <param name="p">当前点位置</param>
        /// <param name="LastOne">是否是最后一个点</param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            // A repeated point adds nothing, which keeps zero-length segments out of the curve
            // math.
            if (p == PointList.Last()) return;
            currentIndex++;
            PointList.Add(p);
            // 最后一个点时，删除异步进程
            if (LastOne){DrawRun = false;}
            // 添加前两个控制点
            controls.AddRange(Control1(PointList, currentIndex - 1));
            // 未生成尾巴之前，PointList均为轨迹点
            if (PointList.Count<=AppConfigHelper.curCfg.LineEndArrowCount)
            {
                // 生成尾巴
                DrawingVisual dv = (DrawingVisual)Children[Children.Count - 1];
                // While the stroke is still short, all points belong to the tail, and the last
                // visual is simply redrawn as the taper.
                GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount, dv);
            }
            else
            // 轨迹点足够长度时
            {
                // 生成轨迹图
                DrawingVisual dv = (DrawingVisual)Children[Children.Count - 1];
                using (DrawingContext dc = dv.RenderOpen())
                {
                    var sg = new StreamGeometry();
                    using (StreamGeometryContext sgc = sg.Open())
                    {
                        // With m = currentIndex - LineEndArrowCount, the segment runs from node m
                        // to node m+1. It uses node m's outgoing control (index 2m+1) and node
                        // m+1's incoming control (index 2m+2).
                        sgc.BeginFigure(PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount-1], false, false);
                        sgc.BezierTo(
                            controls[(currentIndex - AppConfigHelper.curCfg.LineEndArrowCount) * 2+1],
                                controls[2 * (currentIndex - AppConfigHelper.curCfg.LineEndArrowCount) + 2],
                                PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount], true, true);
                    }
                    // The widened outline is filled instead of stroked, which draws the segment at
                    // full pen thickness.
                    dc.DrawGeometry(mypen.Brush, null, sg.GetWidenedPathGeometry(mypen));
                }
                // 生成尾巴
                Children.Add(GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount));
            }
        }

        private int currentIndex;
        private bool DrawRun = true;
        private readonly List<Point> controls = new List<Point>();
        readonly object lockobj = new object();
        #region 拆分Bezier点自己画
        /// <summary> 线程画图
        /// </summary>
        private void DrawThreadFun()
        {
            int drawingIndex = 0;
            var cps = new List<Point>();
            var stylusPoints = new StylusPointCollection();
            var stroke = new Stroke(stylusPoints);
            stroke.DrawingAttributes.Width = PenThickness;
            stroke.DrawingAttributes.Height = PenThickness;
            while (true)
            {
                if (drawingIndex < currentIndex)
                {
                    cps.Clear();
                    lock (lockobj)
                    {
                        for (int i = drawingIndex; i < PointList.Count; i++)
                        {
                            cps.Add(new Point(PointList[i].X,PointList[i].Y));
                        }
                    }
                    if (drawingIndex < AppConfigHelper.curCfg.LineEndArrowCount) 
                        this.Dispatcher.Invoke(
                            (Action)(() =>
                                {
                                    DrawingVisual dv = (DrawingVisual)Children[Children.Count - 1];
                                    GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount,dv);
                                }
                                )
                        );
                    drawingIndex += cps.Count;
                }
                if (!DrawRun)
                {
                    return;
                }
                System.Threading.Thread.Sleep(1);
            }
        }
        #endregion

        #region 生成Geometry
        /// <summary>
        /// Draws the newest min(count, PointList.Count) points as trapezoids whose width shrinks
        /// toward the newest point. For example, thickness 6, count 3 and 5 points give step 2:
        /// segment 3→4 runs from width 4 to 2, and segment 2→3 from 6 to 4. With one point the loop
        /// draws nothing. On an exception it prints to debug output and returns null.
        /// </summary>
        public DrawingVisual GetEndGeometry(int count, DrawingVisual dvlast = null)
        {
            try
            {
                DrawingVisual dv;
                if (dvlast != null)
                    dv = dvlast;
                else
                    dv = new DrawingVisual();
                int lines;
                if (count < PointList.Count)
                    lines = count;
                else
                    lines = PointList.Count;
                double step = mypen.Thickness / lines;
                using (var dc = dv.RenderOpen())
                {
                    for (int i = 1; i < lines; i++)
                    {
                        dc.DrawGeometry(mypen.Brush, null, GetGeometry(PointList[PointList.Count - i - 1], PointList[PointList.Count - i], step * (i + 1),step * i));
                    }
                }
                return dv;
            }
            catch (Exception e)
            {
                Debug.Print("111111111111111111111111   " + PointList.Count);
                Debug.Print(e.Message + e.StackTrace);
            }
            return null;
        }

        public bool IsLight
        {
            get { return _isLight; }
            set { }
        }

        /// <summary> 获取两个控制点
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <param name="n">p2点的index</param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<Point> Control2(Point p1, Point p2, Point p3, int n, int count)
        {
            // The same construction as Control1, but the three points are passed in directly and n
            // and count only mark the first and last nodes.
            var cps = new List<Point> { new Point(), new Point() };
            if (n == 0)
            {
                cps[0] = p1;
            }
            else
            {
                cps[0] = Average(p1, p2);
            }

            if (n == count - 1)
            {
                cps[1] = p3;
            }
            else
            {
                cps[1] = Average(p2, p3);
            }
            Point p = Average(cps[0], cps[1]);

            Point delta = Sub(p2, p);
            cps[0] = Mul(Add(cps[0], delta), p2, 0.6);
            cps[1] = Mul(Add(cps[1], delta), p2, 0.6);

            return cps;
        }

        /// <summary> 获取两个控制点
        /// </summary>
        /// <param name="list">Point集合</param>
        /// <param name="n">要计算的n节点位置</param>
        /// <returns></returns>
        public List<Point> Control1(List<Point> list, int n)
        {
            var cps = new List<Point> {new Point(), new Point()};
            // The first node uses itself as its incoming control, and the last node uses itself as
            // its outgoing control.
            if (n == 0)
            {
                cps[0] = list[0];
            }
            else
            {
                cps[0] = Average(list[n-1], list[n]);
            }

            if (n == list.Count-1)
            {
                cps[1] = list[list.Count - 1];
            }
            else
            {
                cps[1] = Average(list[n], list[n + 1]);
            }
            // Both edge midpoints are shifted so that their midpoint lands on the node and then
            // pulled 60% of the way back toward it, which keeps the controls collinear with the
            // node. For example, (0,0), (10,0), (10,10) with n=1 give (8.5,-1.5) and (11.5,1.5).
            Point p = Average(cps[0], cps[1]);

            Point delta = Sub(list[n], p);
            cps[0] = Mul(Add(cps[0], delta), list[n], 0.6);
            cps[1] = Mul(Add(cps[1], delta), list[n], 0.6);

            return cps;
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

        /// <param name="y">比例点</param>
        /// <param name="d">比例大小，0~1，比例为y*(100-d)+x*d</param>
        /// <returns></returns>
        public Point Mul(Point x, Point y, double d)
        {
            // Returns y + (x - y) * d, so d = 0 gives y and d = 1 gives x.
            Point z = Sub(x, y);
            z = new Point(z.X*d, z.Y*d);
            z = Add(y, z);
            return z;
        }

        private Geometry GetGeometry(Point p1, Point p2, double w,double w2)
        {
            Point p3 = new Point();
            Point p4 = new Point();
            Point p5 = new Point();
            Point p6 = new Point();
            // Vertical and horizontal segments get direct offsets. Identical points also take the
            // first branch, so the general branch never divides by zero length.
            if (p1.X == p2.X)
            {
                p3.X = p1.X - w / 2;
                p3.Y = p1.Y;
                p4.X = p1.X + w / 2;
                p4.Y = p1.Y;
                p5.X = p2.X + w2 / 2;
                p5.Y = p2.Y;
                p6.X = p2.X - w2 / 2;
                p6.Y = p2.Y;
            }
            else if (p1.Y == p2.Y)
            {
                p3.Y = p1.Y + w / 2;
                p3.X = p1.X;
                p4.Y = p1.Y - w / 2;
                p4.X = p1.X;
                p5.Y = p2.Y - w2 / 2;
                p5.X = p2.X;
                p6.Y = p2.Y + w2 / 2;
                p6.X = p2.X;
            }
            else
            {
                // 两点间距离
                double a = MyMath.GetPointsLenth(p1, p2);
                // sin,cos值
                double s = (p2.Y - p1.Y) / a;
                double c = (p2.X - p1.X) / a;

                // (-s, c) is the unit normal of p1→p2. p3 and p4 sit at ±w/2 around p1, and p6 and
                // p5 at ±w2/2 around p2, so the four corners form a convex quad.
                p3.X = p1.X - s * w / 2;
                p3.Y = p1.Y + c * w / 2;
                p4.X = p1.X + s * w / 2;
                p4.Y = p1.Y - c * w / 2;
                p5.X = p2.X + s * w2 / 2;
                p5.Y = p2.Y - c * w2 / 2;
                p6.X = p2.X - s * w2 / 2;
                p6.Y = p2.Y + c * w2 / 2;
            }
            var sg = new StreamGeometry();
            using (StreamGeometryContext sgc = sg.Open())
            {
                sgc.BeginFigure(p3, true, true);
                sgc.LineTo(p4, true, false);
                sgc.LineTo(p5, true, false);
                sgc.LineTo(p6, true, false);
            }
            return sg;
        }
        #endregion
    }
}
