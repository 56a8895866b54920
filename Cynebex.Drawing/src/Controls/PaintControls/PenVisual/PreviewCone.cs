/*
 * Previews a cone spanning StartPoint to the latest point, with its apex at mid-width on
 * StartPoint's row and an elliptical base near the opposite edge. The half of the base away from
 * the apex is solid and the half facing it is dashed. Each AddPoint call appends the point and
 * rebuilds the whole shape from StartPoint and that point alone, so earlier points do not change
 * the picture. All outlines are widened into areas and filled with mypen's brush, replacing what
 * dv held before.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewCone : PreviewDrawingVisual
    {
        /// <summary>
        /// Same thickness as mypen but with a 2,2 dash; it only widens the dashed half of the base,
        /// and the result is filled with mypen's brush.
        /// </summary>
        private readonly Pen dashPen;

        public Point StartPoint;
        //圆锥预览
        public PreviewCone(Point point)
            : base(point)
        {
            this.mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),
                Thickness = WinBoardPara.GraphicalThickness
            };
            this.dashPen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double>() { 2, 2 }, 0)
            };
            // Set before AddPoint, because Draw measures everything from it.
            this.StartPoint = point;
            AddPoint(point);
        }
        //加点并更新
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }
        //画圆锥
        private void Draw(Point p)
        {

            // Signed offsets, so dragging left or up mirrors the cone around StartPoint.
            double width = p.X - StartPoint.X;

            double height = p.Y - StartPoint.Y;

            double moveX = StartPoint.X;
            double moveY = StartPoint.Y;

            pg = null;
            double gridwidth = width;
            double height1 = height;
            // This works out to height / 8 whenever width is non-zero: width 200 and height 400
            // give 200 × 4 / (8 × 2) = 50. Both ends of the base therefore sit height − height/8
            // from StartPoint's row.
            var database = gridwidth * (height1 / 100) / ((gridwidth / 100 * 4) * 2);
            PathGeometry mainpg = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The arc runs from the base's right end to its left end with radii in the
                        // ratio 4 × width to height. The sign of width × height picks the sweep
                        // that bends this solid half away from the apex, and the two lines join
                        // both ends to the apex.
                        StartPoint = new Point(gridwidth + moveX, height1 - database + moveY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(new Point(moveX, height1 - database + moveY),
                            new Size(Math.Abs(gridwidth / 100 * 4), Math.Abs(height1 / 100)), 0.0, true,
                            height*width > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(moveX, height1 - database + moveY),
                        IsClosed = false,
                        Segments =  new PathSegmentCollection
                        {
                            new LineSegment(new Point(gridwidth / 2 + moveX, moveY), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(gridwidth + moveX, height1 - database + moveY),
                        IsClosed = false,
                        Segments =  new PathSegmentCollection
                        {
                            new LineSegment(new Point(gridwidth / 2 + moveX, moveY), true)
                        }
                    },
                }
            };
            // The same arc with the opposite sweep gives the half facing the apex, widened with
            // the dashed pen so it appears as dashes.
            var renderGeometry = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new Point(gridwidth + moveX, height1 - database + moveY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(new Point(moveX, height1 - database + moveY),
                            new Size(Math.Abs(gridwidth / 100 * 4), Math.Abs(height1 / 100)), 0.0, true,
                            height*width < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    }
                }
            }.GetWidenedPathGeometry(this.dashPen);
            // Filled rather than stroked, since widening already gave every outline its thickness.
            pg = Geometry.Combine(mainpg.GetWidenedPathGeometry(mypen), renderGeometry, GeometryCombineMode.Union, null);
            // RenderOpen replaces dv's previous content, so only the latest cone stays visible.
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                dc.DrawGeometry(this.mypen.Brush, null, pg);
            }
        }
    }
}
