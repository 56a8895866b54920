/*
 * Live preview of a cone spanning StartPoint and the latest point. The constructor records the
 * start and draws a degenerate shape at it. Each AddPoint appends to PointList and redraws from
 * StartPoint and the newest point only, replacing the previous rendering in dv. The shape has an
 * elliptical base, half solid and half dashed, plus two sides meeting at an apex level with
 * StartPoint, halfway across.
 */
using WriteBoard.Common;
using WriteBoard.Common.Utility;
using System.Windows;
using System.Windows.Media;
using System;
using System.Collections.Generic;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewCone : PreviewDrawingVisual
    {
        public Point StartPoint;

        /// <summary>
        /// Used only to widen the hidden half of the base into dashes; the fill colour comes from
        /// mypen's brush.
        /// </summary>
        private readonly Pen dashPen;

        public PreviewCone(Point point) : base(point)
        {
            mypen = new Pen
            {

                EndLineCap = PenLineCap.Round,

                StartLineCap = PenLineCap.Round,

                LineJoin = PenLineJoin.Round,

                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),

                Thickness = WinBoardPara.GraphicalThickness
            };
            dashPen = new Pen
            {

                EndLineCap = PenLineCap.Round,

                StartLineCap = PenLineCap.Round,

                LineJoin = PenLineJoin.Round,

                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> { 2, 2 }, 0)
            };

            StartPoint = point;
            // Draws the initial zero-size shape at the start point.
            AddPoint(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            // Only the newest point shapes the cone; earlier points stay in PointList but are not
            // drawn.
            Draw(p);
        }
        void Draw(Point p)
        {
            double radX = p.X - StartPoint.X;
            double radY = p.Y - StartPoint.Y;
            Point cp = p;
            double till_x = StartPoint.X;
            double till_y = StartPoint.Y;
            pg = null;
            double a = radX;
            double b = radY;
            // For a non-zero horizontal span this simplifies to b / 8. A drag of (200, 160) gives
            // y = 20, putting the base line at 140 below the start.
            double y = a * (b / 100) / ((a / 100) * 4 * 2);
            PathGeometry B2 = new PathGeometry
            {
                Figures = new PathFigureCollection()
                    {
                        new PathFigure()
                        {
                            // The base runs from the far corner to the start's x at the same
                            // height. The two side figures join its ends to the apex (a / 2, 0).
                            StartPoint =new Point(a+till_x, b - y + till_y), // 起始点
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                               new ArcSegment(new Point(till_x, b - y + till_y),
                                    new Size(Math.Abs((a / 100) * 4), Math.Abs(b / 100)), 0, true, radY * radX > 0?
                                    SweepDirection.Clockwise:SweepDirection.Counterclockwise, true) { },

                            }
                        },
                        new PathFigure()
                        {
                            StartPoint = new Point(till_x, b - y + till_y),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new LineSegment(new Point(a/2+till_x,till_y),true)
                            }
                        },
                        new PathFigure()
                        {
                            StartPoint =new Point(a+till_x, b - y + till_y),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new LineSegment(new Point(a/2+till_x, till_y),true)
                            }
                        }
                    }
            };
            // Same endpoints and radii as the solid base arc but with the opposite sweep, so the
            // two arcs together trace the whole ellipse.
            PathGeometry B1 = new PathGeometry
            {
                Figures = new PathFigureCollection()
                    {
                        new PathFigure()
                        {
                            StartPoint =new Point(a+till_x, b - y + till_y), // 起始点
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                               new ArcSegment(new Point(till_x, b - y + till_y),
                                    new Size(Math.Abs((a / 100) * 4), Math.Abs(b / 100)), 0, true, radY * radX < 0?
                                    SweepDirection.Clockwise:SweepDirection.Counterclockwise, true) { },

                            }
                        }
                    }
            };
            // The dashed half is widened with the dash pattern, so its outline is a series of
            // separate pieces.
            PathGeometry B = B1.GetWidenedPathGeometry(dashPen);
            pg = Geometry.Combine(B2.GetWidenedPathGeometry(mypen), B, GeometryCombineMode.Union, null);
            // RenderOpen replaces dv's content, so only the latest shape is shown.
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
