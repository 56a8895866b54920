/*
 * Live preview of a hemisphere drawn by dragging a box from StartPoint. Each redraw puts the base
 * line at 80% of the box height and draws arcs from StartPoint's x to the current x. These are a
 * flat half-ellipse for the near half of the base and a tall half-ellipse for the dome, both
 * solid, plus the other half of the base with a dashed pen. Both are widened into areas, unioned
 * into pg and filled into dv, so each AddPoint replaces the previous frame.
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
    /// <summary>
    /// 半球
    /// </summary>
    public class PreviewHalfBall : PreviewDrawingVisual
    {
        public Point StartPoint;
        /// <summary>
        /// Same color and thickness as mypen, with 2-on 2-off dashes measured in multiples of the
        /// thickness. It is used for the far half of the base.
        /// </summary>
        private Pen dashpen;
        public PreviewHalfBall(Point point)
            : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),
            };
            dashpen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),
                DashStyle = new DashStyle(new List<double>() { 2, 2 }, 0),
            };
            this.StartPoint = point;
            Draw(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(this.PointList.Last());
        }

        private void Draw(Point p)
        {
            double w = p.X - this.StartPoint.X;
            double h = p.Y - this.StartPoint.Y;
            this.pg = null;
            double aw = w;
            double ah = h;
            double sx = this.StartPoint.X;
            double ex = w + this.StartPoint.X;
            // Example: StartPoint (0,0) and p (100,100) give y 80. The base arcs have radii 50 by
            // 10 and reach y 70 and 90, and the dome arc has radii 50 by 80 and reaches y 0, the
            // top of the box.
            double y = this.StartPoint.Y + h * 0.8;

            // The sweep flips with the sign of w*h, so in any drag direction the dome bows toward
            // StartPoint's row and the solid base arc bows away from it. The endpoints are exactly
            // twice the x radius apart, so each large arc is an exact half ellipse.
            PathGeometry one = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint=new Point(sx,y),
                        IsClosed=false,
                        Segments=new PathSegmentCollection()
                        {
                            new ArcSegment(new Point(ex,y),new Size(Math.Abs(aw/2),Math.Abs(ah/10)),0,true,h*w<0? SweepDirection.Clockwise:SweepDirection.Counterclockwise,true)
                        }
                    },
                      new PathFigure()
                    {
                        StartPoint=new Point(sx,y),
                        IsClosed=false,
                        Segments=new PathSegmentCollection()
                        {
                            new ArcSegment(new Point(ex,y),new Size(Math.Abs(aw/2),Math.Abs(ah*0.8)),0,true,h*w>0?SweepDirection.Clockwise:SweepDirection.Counterclockwise,true)
                        }
                    }
                }
            };
            // Repeats the base arc with the opposite sweep, which completes the base ellipse on
            // the dome's side, and widens it with the dashed pen.
            PathGeometry two = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                      new PathFigure()
                    {
                        StartPoint=new Point(sx,y),
                        IsClosed=false,
                        Segments=new PathSegmentCollection()
                        {
                            new ArcSegment(new Point(ex,y),new Size(Math.Abs(aw/2),Math.Abs(ah/10)),0,true,h*w>0?SweepDirection.Clockwise:SweepDirection.Counterclockwise,true)
                        }
                    }
                }
            }.GetWidenedPathGeometry(dashpen);
            // Solid and dashed outlines are merged into one geometry, so a single fill draws the
            // whole shape.
            this.pg = Geometry.Combine(one.GetWidenedPathGeometry(mypen), two, GeometryCombineMode.Union, null);
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(this.mypen.Brush, null, this.pg);
            }
        }
    }
}
