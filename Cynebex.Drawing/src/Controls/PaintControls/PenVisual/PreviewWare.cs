/*
 * Builds the preview of a fence line as the pointer moves, laying down a chain of evenly spaced
 * curved segments along the path. lastP marks where the last segment ended and moves only in whole
 * steps of hetNiu toward each new point. Each call that places at least one segment draws that
 * batch into a new DrawingVisual child, starting at LastPoint, and then moves LastPoint up to
 * lastP. Earlier children remain, so the line grows piece by piece.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 围栏预览类
    /// </summary>
    public class PreviewWare : PreviewDrawingVisual
    {
        /// <summary>
        /// lastP is the end of the last placed segment and advances inside the loop; LastPoint is
        /// where the current batch's figure starts and catches up only after drawing.
        /// </summary>
        private Point lastP;
        private Point LastPoint;

        public PreviewWare(Point p)
            : base(p)
        {
            mypen = new System.Windows.Media.Pen(new SolidColorBrush(WinBoardPara.PenWareColor), WinBoardPara.PenWareThickness)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round,
            };
            lastP = p;
            this.LastPoint = p;
        }

        #region ======  重写父类方法  ======

        public override void AddPoint(Point p, bool LastOne = false)
        {
            // The angle points from p back toward lastP, so subtracting its cosine and sine times
            // hetNiu moves lastP toward p.
            double a = Math.Atan2(lastP.Y - p.Y, lastP.X - p.X);
            double b;

            double cuttingWidth = mypen.Thickness / 2.0;

            double dx = p.X - lastP.X;
            b = p.Y - lastP.Y;
            double magnitude2 = dx * dx + b * b;


            double hetNiu = cuttingWidth * 10;
            double BodyLength = cuttingWidth * 5;

            double sin = Math.Sin(a);
            double cos = Math.Cos(a);

            // count is how many whole steps fit, and the loop runs for i from 1 up to
            // floor(count). With pen thickness 4, cuttingWidth is 2, hetNiu is 20 and BodyLength
            // is 10. A move of 50 gives count 2.5, so two segments are placed, ending 40 units
            // further along.
            double count = Math.Sqrt(magnitude2) / hetNiu;

            if (count > 0)
            {
                PathGeometry tempPathGeometry = new PathGeometry();
                PathSegmentCollection tempLineList = new PathSegmentCollection();

                for (int i = 1; i <= count; i++)
                {
                    var temp = new Point(lastP.X - hetNiu * Math.Cos(a), lastP.Y - hetNiu * Math.Sin(a));
                    Point P1 = new Point(temp.X, temp.Y); // 顶点坐
                    // Both control points sit BodyLength back along the path and BodyLength to
                    // either side of it, so each Bezier bends out to one side and back across to
                    // the other before reaching P1.
                    Point P2 = new Point(temp.X + (BodyLength * cos) - BodyLength * sin,
                                         temp.Y + (BodyLength * sin) + BodyLength * cos);
                    Point P3 = new Point(temp.X +  (BodyLength * cos) + BodyLength * sin,
                                         temp.Y - (BodyLength * cos) + BodyLength * sin);
                    tempLineList.Add(new BezierSegment(P2, P3, P1, true));

                    lastP.X = temp.X;
                    lastP.Y = temp.Y;
                    //向显示点集中添加新点
                    PointList.Add(lastP);
                }

                // A move shorter than hetNiu places nothing; returning here leaves lastP and
                // LastPoint unchanged, so the next point is measured from the same place.
                if (tempLineList.Count == 0)
                {
                    return;
                }

                //新建一个路线
                tempPathGeometry.Figures = new PathFigureCollection(){
                    new PathFigure(){
                        StartPoint = LastPoint,
                        IsClosed = false,
                        Segments = tempLineList
                    }
                };
                //将同一个路线的线段和弧线添加到路线集中
                var drawingVisual = new DrawingVisual();
                using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    drawingContext.DrawGeometry(null, mypen, tempPathGeometry);
                }
                //将路线集的路线添加到画线集中
                Children.Add(drawingVisual);
                LastPoint = lastP;
            }
        }

        #endregion
    }
}
