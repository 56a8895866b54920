/*
 * Shows a live cylinder preview in the rectangle dragged from the start point to the latest point.
 * Two vertical sides, the whole top ellipse and the front half of the bottom ellipse are widened
 * with a solid round-joined pen. The back half of the bottom ellipse is widened with a dashed pen,
 * and the union is filled into the shared visual on each AddPoint.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    //圆柱虚拟
    public class PreviewCylinder : PreviewDrawingVisual
    {
        /// <summary>
        /// Has no brush; only its widened geometry is used, filled with the solid pen's brush, and
        /// its 2/2 pattern scales with the thickness.
        /// </summary>
        private readonly Pen dashPen;

        public Point StartPoint;

        public PreviewCylinder(Point point) : base(point)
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
                DashStyle = new DashStyle(new List<double> {2.0, 2.0}, 0.0)
            };
            StartPoint = point;
            // Records the start point and draws the first, flat frame.
            AddPoint(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }

        private void Draw(Point p)
        {
            // Here x and y are the drag deltas, used as width and height and possibly negative,
            // while x2 and y2 are the start coordinates.
            var x = p.X - StartPoint.X;
            var y = p.Y - StartPoint.Y;
            var x2 = StartPoint.X;
            var y2 = StartPoint.Y;
            pg = null;
            var width = x;
            var height = y;
            var inset = 0.0;
            // Vertical offset of the cap arc endpoints from the top and bottom edges: 1% of the
            // height, kept positive by Math.Abs.
            var capOffset = Math.Abs(height / 100.0);
            // The two top arcs share their endpoints and have opposite sweeps, which gives the
            // whole top ellipse. The sweep depends on the sign of x*y because a drag mirrored on
            // one axis swaps which endpoint is on the left, and flipping the sweep keeps each arc
            // on the same screen half.
            var pathGeometry = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure {
                        // The arc size (4% of the width by 1% of the height) is smaller than half
                        // the chord, so WPF scales the radii up evenly until the arc spans its
                        // endpoints. Each cap then becomes an ellipse with half-width |w|/2 and
                        // half-height |h|/8; for w 200 and h 400 the size (8,4) grows to (100,50).
                        StartPoint = new Point(width - inset + x2, capOffset + y2),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new ArcSegment(new Point(inset + x2, capOffset + y2), new Size(Math.Abs(width / 100.0 * 4.0), Math.Abs(height / 100.0)), 0.0, true, (y * x < 0.0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width - inset + x2, capOffset + y2),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new ArcSegment(new Point(inset + x2, capOffset + y2), new Size(Math.Abs(width / 100.0 * 4.0), Math.Abs(height / 100.0)), 0.0, true, (y * x > 0.0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width - inset + x2, height - capOffset + y2),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new ArcSegment(new Point(inset + x2, height - capOffset + y2), new Size(Math.Abs(width / 100.0 * 4.0), Math.Abs(height / 100.0)), 0.0, true, (y * x > 0.0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(inset + x2, capOffset + y2),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(inset + x2, height - capOffset + y2), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width - inset + x2, capOffset + y2),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width - inset + x2, height - capOffset + y2), true)
                        }
                    }
                }
            };
            var pathGeometry2 = new PathGeometry
            {
                Figures = new PathFigureCollection {
                    new PathFigure {
                        // Back half of the bottom cap: the same endpoints with the opposite sweep
                        // of the solid bottom arc, drawn dashed as a hidden edge.
                        StartPoint = new Point(width - inset + x2, height - capOffset + y2),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new ArcSegment(new Point(inset + x2, height - capOffset + y2), new Size(Math.Abs(width / 100.0 * 4.0), Math.Abs(height / 100.0)), 0.0, true, (y * x < 0.0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    }
                }
            }.GetWidenedPathGeometry(dashPen);
            // The dashed part was already widened, so it is unioned directly with the widened
            // solid figures.
            pg = Geometry.Combine(pathGeometry.GetWidenedPathGeometry(mypen), pathGeometry2, GeometryCombineMode.Union, null);
            using (var drawingContext = dv.RenderOpen())
            {
                drawingContext.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
