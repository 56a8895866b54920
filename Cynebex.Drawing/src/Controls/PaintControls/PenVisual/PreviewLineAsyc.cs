/*
 * Renders a live preview of a pen or light stroke as points arrive. The constructor sets color,
 * thickness and opacity from isLight and stamps a round dot at the start. Each AddPoint computes
 * Bezier controls for the previous point. It then either redraws the short stroke as a tapered
 * tail in the last child, or commits one widened Bezier segment there and appends a new tail from
 * GetEndGeometry. DrawThreadFun polls PointList under lockobj and redraws the tail on the
 * Dispatcher until the last point arrives.
 */
using Cynebex.Drawing.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewLineAsyc : PreviewDrawingVisual
    {
        private readonly bool _isLight;

        public PreviewLineAsyc(Point point, bool isLight) : base(point)
        {
           
            // The round start cap and flat end cap also shape each widened segment in AddPoint, so
            // each segment's round start covers the joint with the previous one.
            mypen = new Pen(
                      new SolidColorBrush(isLight ? WinBoardPara.PenLightColor : WinBoardPara.PenLineColor),
                      isLight ? WinBoardPara.PenLightThickness : WinBoardPara.PenLineThickness)
                  {
                      StartLineCap = PenLineCap.Round,
                      EndLineCap = PenLineCap.Flat,
                      LineJoin = PenLineJoin.Round,
                  };
            if (isLight)
            {
                Opacity = 0.5;
            }
            _isLight = isLight;
            using (var dc = dv.RenderOpen())
            {
                dc.DrawEllipse(mypen.Brush, null, point, mypen.Thickness / 2, mypen.Thickness / 2);
            }
        }
        /// <summary>
        /// Counts accepted points; AddPoint derives the Control1 index and the segment indices from
        /// it.
        /// </summary>
        int currentIndex=0;
        bool DrawRun = true;
        #region new code

         /// <summary>
         /// Holds two controls per point, appended in order: entries 2n and 2n+1 are the incoming
         /// and outgoing controls of point n.
         /// </summary>
         List<Point> controls = new List<Point>();
        public override void AddPoint(Point p, bool LastOne = false)
        {
            // A repeated point is dropped before anything changes, so currentIndex, PointList and
            // controls stay in step.
            if (p == PointList.Last())
                return;
            currentIndex++;
            PointList.Add(p);
            if (LastOne)
            {
                DrawRun = false;
            }
            // The previous point's controls can only be computed now, because Control1 needs its
            // successor.
            controls.AddRange(Control1(PointList, currentIndex - 1));
            // While the stroke has at most LineEndArrowCount points nothing is committed; the last
            // child is redrawn in place as one taper over the whole stroke.
            if (PointList.Count <= AppConfigHelper.curCfg.LineEndArrowCount) {
                var dv = (DrawingVisual)Children[Children.Count - 1];
                GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount,dv);
                return;
            }
            // RenderOpen replaces the tail in the last child with one full-width segment, and the
            // Children.Add below appends a new tail, so every child but the last holds one
            // committed segment.
            using (var dc = ((DrawingVisual)Children[Children.Count - 1]).RenderOpen())
            {
                StreamGeometry drawingEllipseGeometry = new StreamGeometry();
                using (var sgc = drawingEllipseGeometry.Open())
                {
                    // The segment ends at the oldest tail point, joining it to the committed body.
                    // With k = currentIndex - LineEndArrowCount, controls[2k+1] is the start's
                    // outgoing control and controls[2k+2] the end's incoming one, when PointList
                    // holds currentIndex+1 points. Example: LineEndArrowCount 3, currentIndex 5:
                    // points 2 to 3, controls 5 and 6.
                    sgc.BeginFigure(PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount-1], false, false);
                    sgc.BezierTo(controls[(currentIndex - AppConfigHelper.curCfg.LineEndArrowCount) * 2 + 1], controls[2 * (currentIndex - AppConfigHelper.curCfg.LineEndArrowCount) + 2],
                        PointList[PointList.Count - AppConfigHelper.curCfg.LineEndArrowCount], true, true);
                }
                // The curve is outlined by the pen and filled, so its caps and joins come from
                // mypen.
                dc.DrawGeometry(mypen.Brush, null, drawingEllipseGeometry.GetWidenedPathGeometry(mypen));
            }
            Children.Add(GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount));
        }

        #endregion
        /// <summary>
        /// Polls every millisecond: points past drawIndex are copied under lockobj, and while
        /// drawIndex is inside the tail length the tail is redrawn through Dispatcher.Invoke, since
        /// visuals belong to the UI thread. It makes one more pass after DrawRun is cleared, then
        /// exits.
        /// </summary>
        void DrawThreadFun()
        {
            int drawIndex = 0;
            List<Point> tmpList = new List<Point>();
            Stroke stoke = new Stroke(new StylusPointCollection());
            stoke.DrawingAttributes.Width = PenThickness;
            stoke.DrawingAttributes.Height = PenThickness;
            while (true)
            {
                if (drawIndex < currentIndex)
                {
                    tmpList.Clear();
                    lock (lockobj)
                    {
                        for (int j = drawIndex; j < PointList.Count; j++)
                        {
                            tmpList.Add(new Point(PointList[j].X, PointList[j].Y));
                        }
                    }
                    if (drawIndex < AppConfigHelper.curCfg.LineEndArrowCount) {
                        Dispatcher.Invoke(() =>
                        {
                            var dv = (DrawingVisual)Children[Children.Count - 1];
                            GetEndGeometry(AppConfigHelper.curCfg.LineEndArrowCount, dv);
                        });
                    }
                    drawIndex += tmpList.Count;

                }
                if (!DrawRun) break;
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Tapers the newest min(count, PointList.Count) points into dvlast, replacing its content,
        /// or into a new visual. With pre = thickness / points, the segment i back from the end
        /// narrows from pre*(i+1) to pre*i. Example: thickness 6, count 3: pre 2, widths 6 to 4,
        /// then 4 to 2 at the tip. Any exception yields null.
        /// </summary>
        public DrawingVisual GetEndGeometry(int count,DrawingVisual dvlast=null)
        {
            try {
                DrawingVisual drawingVisual;
                if (dvlast == null)
                    drawingVisual = new DrawingVisual();
                else
                    drawingVisual = dvlast;
                int points;
                if (count >= PointList.Count)
                {
                    points = PointList.Count;
                }
                else
                {
                    points = count;
                }
                double pre = mypen.Thickness / points;
                using (DrawingContext dc = drawingVisual.RenderOpen())
                {
                    for (int i = 1; i < points; i++)
                    {
                        dc.DrawGeometry(mypen.Brush, null, GetGeometry(PointList[PointList.Count - i - 1], PointList[PointList.Count - i], pre * (i + 1), pre * (i)));
                    }
                }
                return drawingVisual;
            } catch (Exception) { }
            return null;
        }
        public bool IsLight
        {
            get { return _isLight; }
            set { }
        }
        /// <summary>
        /// 取p1,p2的控制点
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <param name="n"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<Point> Control2(Point p1, Point p2, Point p3, int n, int count)
        {
            // Same construction as Control1 with the neighbours passed in: p2 is the point, p1 and
            // p3 its neighbours, n its index among count points.
            List<Point> points = new List<Point>() { new Point(), new Point() };
            if (n == 0)
            {
                points[0] = p1;
            }
            else
            {
                points[0] = Average(p1, p2);
            }
            if (n == count -1)
            {
                points[1] = p3;
            }
            else
            {
                points[1] = Average(p2, p3);
            }
            Point M = Average(points[0], points[1]);
            Point offset = Sub(p2, M);
            points[0] = Mul(Add(points[0], offset), p2, 0.6);// (points[0] + offset) * 0.6 + p2 * 0.4;
            points[1] = Mul(Add(points[1], offset), p2, 0.6);//(points[1] + offset) * 0.6 + p2 * 0.4;
            return points;
        }
        /// <summary>
        /// Takes the midpoints to each neighbour (or the end point itself at either end), shifts
        /// both so their midpoint is list[n], then pulls each 40% toward list[n]. Both stay on one
        /// line through list[n], giving adjacent segments a shared tangent. Example:
        /// (0,0),(10,0),(10,10), n 1: midpoints (5,0),(10,5), shifted (7.5,-2.5),(12.5,2.5), result
        /// (8.5,-1.5),(11.5,1.5).
        /// </summary>
        public List<Point> Control1(List<Point> list, int n)
        {
            List<Point> points = new List<Point>() { new Point(), new Point() };
            if (n == 0)
            {
                points[0] = list[0];
            }
            else
            {
                points[0] = Average(list[n - 1], list[n]);
            }
            if (n == list.Count -1)
            {
                points[1] = list[list.Count-1];
            }
            else
            {
                points[1] = Average(list[n], list[n + 1]);
            }
            Point M = Average(points[0], points[1]);
            Point offset = Sub(list[n], M);
            points[0] = Mul(Add(points[0], offset), list[n], 0.6);// (points[0] + offset) * 0.6 + list[n] * 0.4;
            points[1] = Mul(Add(points[1], offset), list[n], 0.6);//(points[1] + offset) * 0.6 + list[n] * 0.4;
            return points;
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
        /// Returns y + (x - y) * d; Mul((10,0),(0,0),0.6) is (6,0).
        /// </summary>
        public Point Mul(Point x, Point y, double d)
        {
            Point ddd = Sub(x, y);
            ddd = new Point(ddd.X * d, ddd.Y * d);
            ddd = Add(y, ddd);
            return ddd;
        }

        /// <summary>
        /// Builds a closed quad around p1-p2, w wide at p1 and w2 wide at p2. Identical points take
        /// the vertical branch, so leng is never zero in the general branch.
        /// </summary>
        Geometry GetGeometry(Point p1, Point p2, double w, double w2)
        {
            Point pp1 = new Point();
            Point pp2 = new Point();
            Point pp3 = new Point();
            Point pp4 = new Point();
            if (p1.X == p2.X)
            {
                pp1.X = p1.X - w / 2.0;
                pp1.Y = p1.Y;
                pp2.X = p1.X + w / 2.0;
                pp2.Y = p1.Y;
                pp3.X = p2.X + w2 / 2.0;
                pp3.Y = p2.Y;
                pp4.X = p2.X - w2 / 2.0;
                pp4.Y = p2.Y;
            }
            else if (p1.Y == p2.Y)
            {
                pp1.Y = p1.Y + w / 2.0;
                pp1.X = p1.X;
                pp2.Y = p1.Y - w / 2.0;
                pp2.X = p1.X;
                pp3.Y = p2.Y - w2 / 2.0;
                pp3.X = p2.X;
                pp4.Y = p2.Y + w2 / 2.0;
                pp4.X = p2.X;
            }
            else
            {
                double leng = MyMath.GetPointsLenth(p1, p2);
                // (-a1, a2) points across the segment; the corners sit at plus and minus w/2 and
                // w2/2 along it.
                double a1 = (p2.Y - p1.Y) / leng;
                double a2 = (p2.X - p1.X) / leng;
                pp1.X = p1.X - a1 * w / 2.0;
                pp1.Y = p1.Y + a2 * w / 2.0;

                pp2.X = p1.X + a1 * w / 2.0;
                pp2.Y = p1.Y - a2 * w / 2.0;

                pp3.X = p2.X + a1 * w2 / 2.0;
                pp3.Y = p2.Y - a2 * w2 / 2.0;

                pp4.X = p2.X - a1 * w2 / 2.0;
                pp4.Y = p2.Y + a2 * w2 / 2.0;
            }
            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext sgc = sg.Open())
            {
                sgc.BeginFigure(pp1, true, true);//开始位置 点
                sgc.LineTo(pp2, true, false);
                sgc.LineTo(pp3, true, false);
                sgc.LineTo(pp4, true, false);
            }
            return sg;
        }

        object lockobj = new object();
    }
}
