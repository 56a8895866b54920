/*
 * Live preview of a bitmap-stamped stroke while points arrive. The constructor stamps the first
 * point. Each AddPoint then renders only the newest segment into a fresh child DrawingVisual,
 * which stays in Children. Stamp size follows the same rule the finished stroke element uses:
 * longer gaps between points mean thinner stamps, blended over the last three gaps and tapered
 * from the previous segment. The lastWidth field carries the width from one call to the next.
 */
using WriteBoard.Common;
using WriteBoard.Common.Utility;
using System.Windows;
using System.Windows.Media;
using System.Diagnostics;
using System.Linq;
using System;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewBrush : PreviewDrawingVisual
    {
        /// <summary>
        /// Width of the last stamp from the previous call, truncated to an integer; each new
        /// segment tapers from this value.
        /// </summary>
        private double lastWidth;
        public PreviewBrush(Point p) : base(p)
        {
            // Only the brush thickness is used; the pen's colour plays no part in the stamping.
            mypen = new Pen(new SolidColorBrush(WinBoardPara.PenLineColor), WinBoardPara.PenBrushThickness);
            using (DrawingContext dc = dv.RenderOpen())
            {
                // The first point gets one stamp exactly as wide as the brush thickness, centred
                // on the point.
                dc.DrawImage(WinBoardPara.BrushImage, new Rect(p.X - mypen.Thickness / 2, p.Y - mypen.Thickness / 2, mypen.Thickness, mypen.Thickness));
            }
            lastWidth = 0;
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            DrawingVisual drawingvisualTemp = new DrawingVisual();
            using (DrawingContext dc = drawingvisualTemp.RenderOpen())
            {
                // Width bounds: a1 is the widest stamp (1.5 × thickness) and b1 the floor (0.5 ×
                // thickness).
                double a1 = mypen.Thickness * 1.5;
                double b1 = mypen.Thickness * 0.5;
                Point preP1, preP2;
                preP1 = preP2 = new Point();
                Point p2 = p;
                double w = 0;
                // With one recorded point, the segment uses the single-gap rule. With thickness 10
                // and a gap of 4, w = max(5, 15 − 4) = 11, and averaging gives 13.
                if (PointList.Count == 1)
                {
                    //上一个点
                    preP1 = PointList.Last();
                    //当前点
                    preP2 = p2;
                    //距离
                    double lastDis = MyMath.GetDistance(preP1, preP2);
                    //根据距离判读线宽
                    if ((a1 - lastDis) < b1)
                    {
                        w = b1;
                    }
                    else
                    {
                        w = a1 - lastDis;
                    }
                    //使宽度均值化
                    w = (w + a1) / 2;
                    //取得两点之间的x，y的单位间隔
                    double intervalx = (preP2.X - preP1.X) / lastDis;
                    double intervaly = (preP2.Y - preP1.Y) / lastDis;
                    double k = 0;
                    // One stamp per unit of distance while k < lastDis; the end point is left for
                    // the next segment. A zero gap draws nothing.
                    while (k < lastDis)
                    {
                        try
                        {
                            dc.DrawImage(WinBoardPara.BrushImage, new Rect(preP1.X + intervalx * k - w / 2, preP1.Y + intervaly * k - w / 2, w, w));
                        }
                        catch (Exception ex)
                        {
                            Debug.Print(ex.Message + ex.StackTrace);
                        }
                        k++;
                    }
                    lastWidth = (int)w;
                }
                else
                {
                    int l1 = PointList.Count;
                    //前前一个点
                    Point prepreP1;
                    // l1 counts points recorded before p is added. With two points, prepreP1
                    // equals preP, so the oldest gap counts as 0.
                    if (l1 == 2)
                    {
                        prepreP1 = PointList[l1 - 2];
                    }
                    else
                    {
                        prepreP1 = PointList[l1 - 3];
                    }
                    //前一个点
                    Point preP = PointList[l1 - 2];
                    //当前点之前的点
                    Point preP0 = PointList[l1 - 1];
                    //当前点
                    Point curP = p2;
                    //前前一个点与前一个点的距离
                    double preT = MyMath.GetDistance(prepreP1, preP);
                    //前一个点与当前点之前的点的距离
                    double preT0 = MyMath.GetDistance(preP, preP0);
                    //当前点之前的点与当前点的距离
                    double currentT = MyMath.GetDistance(preP0, curP);
                    //当前距离与上一次距离的比
                    double lastRatio = 0.85;
                    double w1, w0;
                    //判断是否出现宽度为负值，将其设置为0.5
                    if ((a1 - preT * lastRatio) < b1) { w1 = b1; } else { w1 = a1 - preT * lastRatio; }
                    if ((a1 - preT0 * lastRatio) < b1) { w = b1; } else { w = a1 - preT0 * lastRatio; }
                    if ((a1 - currentT * lastRatio) < b1) { w0 = b1; } else { w0 = a1 - currentT * lastRatio; }
                    preP1 = preP0;
                    preP2 = curP;
                    //前一个点与当前点之前的点的距离
                    double lastDis = currentT;
                    //当前点与前一个点的宽度的混合
                    w = w1 * 0.28 + w * 0.32 + w0 * 0.3;
                    //缓存当前点与前一个点宽度的混合的值
                    double lastW = lastWidth;
                    //final模拟墨迹，上一个点与当前点之前的点宽度为一致
                    if (l1 == 2) lastW = (w + lastW) / 2;
                    // Linear taper from lastWidth to the blended width along this segment. The
                    // width reached by the last stamp is stored for the next call.
                    double deltaW = (w - lastW) / lastDis;

                    //取得两点之间的x，y的单位间隔
                    double intervalx = (preP2.X - preP1.X) / lastDis;
                    double intervaly = (preP2.Y - preP1.Y) / lastDis;

                    for (double k = 0; k < lastDis; k++)
                    {
                        w = lastW + k * deltaW;
                        dc.DrawImage(WinBoardPara.BrushImage, new Rect(preP1.X + intervalx * k - w / 2, preP1.Y + intervaly * k - w / 2, w, w));
                    }
                    lastWidth = (int)w;
                }
            }
            // p is recorded only after drawing, so the indexes above always refer to earlier
            // points.
            PointList.Add(p);
            // Each segment stays as its own child, so earlier segments are never redrawn.
            this.Children.Add(drawingvisualTemp);
        }


    }
}
