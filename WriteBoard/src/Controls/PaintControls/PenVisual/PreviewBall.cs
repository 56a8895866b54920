/*
 * Shows a live sphere preview while dragging: an ellipse spanning the box from the fixed
 * StartPoint to the latest point, crossed at mid-height by a solid front arc and a dashed back
 * arc. The constructor builds two frozen pens from the shared graphical settings, one with a 2-on,
 * 2-off dash, and draws once through AddPoint. Every later AddPoint records the point and redraws
 * the whole shape.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewBall : PreviewDrawingVisual
    {
        public Point StartPoint;

        /// <summary>
        /// Dashed pen for the back arc; WPF dash lengths are multiples of the pen thickness.
        /// </summary>
        private readonly Pen dashPen;
        public PreviewBall(Point point) : base(point)
        {
            dashPen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),
                DashStyle = new DashStyle(new List<double> { 2, 2 }, 0)

            };
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            dashPen.Freeze();
            mypen.Freeze();
            StartPoint = point;
            AddPoint(point);

        }

        /// <summary>
        /// width and height keep their signs, so dragging left or up gives negative values and the
        /// shape still spans from StartPoint to p.
        /// </summary>
        private void Draw(Point p)
        {
            double width = p.X - StartPoint.X;
            double height = p.Y - StartPoint.Y;
            Point corner = p;
            double x1 = StartPoint.X;
            double y1 = StartPoint.Y;

            pg = null;
            double ellipse_width = width;
            double ellipse_height = height;
            double ellipse_start_point = 0;
            // Solid arc. Its sweep is clockwise when width and height share a sign, which
            // compensates for the reversed endpoints or flipped box. When dragging right and down
            // it curves downward.
            var ellipse_Point = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint=new Point(ellipse_width - ellipse_start_point + x1, ellipse_height/2 + y1 ),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new ArcSegment()
                            {
                                 // The requested radii are too small to span the two endpoints, so
                                 // WPF scales them up in proportion. For example, width 200 and
                                 // height 100 give radii 4 and 0.5, scaled to 100 and 12.5: a
                                 // half-ellipse bulging 12.5 from the midline.
                                 Point = new Point(ellipse_start_point + x1, ellipse_height/2 + y1),
                                 Size = new Size(System.Math.Abs(ellipse_width*(4/100.0)/2), System.Math.Abs( ellipse_height * (1/100.0)/2)),
                                 IsLargeArc = true,
                                 RotationAngle = 0.0f,
                                 SweepDirection = (height*width > 0)? SweepDirection.Clockwise : SweepDirection.Counterclockwise
                            }
                        }
                    }
                }
            };
            // Outline ellipse centered in the drag box, with radii of half the signed width and
            // height.
            EllipseGeometry ellipse = new EllipseGeometry(new Point(ellipse_width / 2 + x1, ellipse_height / 2 + y1), ellipse_width / 2 - ellipse_start_point, ellipse_height / 2 - ellipse_start_point);
            // Same arc with the opposite sweep, so it bulges to the other side of the midline; it
            // is widened with the dashed pen.
            var ellipse_Point1 = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint=new Point(ellipse_width - ellipse_start_point + x1, ellipse_height/2 + y1) ,
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new ArcSegment()
                            {
                                Point = new Point(ellipse_start_point + x1, ellipse_height/2 + y1),
                                Size = new Size(System.Math.Abs(ellipse_width*(4/100.0)/2), System.Math.Abs( ellipse_height * (1/100.0)/2)),
                                IsLargeArc = true,
                                RotationAngle = 0.0f,
                                SweepDirection = (height*width < 0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise
                            }
                        }
                    }
                }
            };
            PathGeometry Path_outer = ellipse_Point1.GetWidenedPathGeometry(dashPen);

            // Unions the widened solid arc, ellipse and dashed arc into one region, which is
            // filled as a single geometry.
            pg = Geometry.Combine(ellipse_Point.GetWidenedPathGeometry(mypen), ellipse.GetWidenedPathGeometry(mypen), GeometryCombineMode.Union, null);
            pg = Geometry.Combine(pg, Path_outer, GeometryCombineMode.Union, null);

            using (DrawingContext dc = dv.RenderOpen())
                dc.DrawGeometry(mypen.Brush, null, pg);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }
    }
}
