/*
 * Shows a live wireframe cube inside the rectangle dragged from the start point to the latest
 * point. The box is split at 30% and 70% of its width and height. The front face takes the
 * lower-left part and the back face the upper-right part. Visible edges are widened with the solid
 * pen and the three hidden edges with a dashed pen. Both outlines are merged and filled into the
 * shared visual with the solid pen's brush, replacing the previous drawing on each AddPoint.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    //立方体虚拟
    public class PreviewCube : PreviewDrawingVisual
    {
        /// <summary>
        /// Has no brush of its own; its widened outline is used only as geometry and filled with
        /// the solid pen's brush, so the dashes take the same colour.
        /// </summary>
        private readonly Pen dashPen;

        public Point StartPoint;

        public PreviewCube(Point point) : base(point)
        {
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            // Dash and gap lengths of 2 are multiples of the pen thickness, so the pattern scales
            // with it.
            dashPen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> {2.0, 2.0}, 0.0)
            };
            StartPoint = point;
            // Going through AddPoint records the start point in PointList and draws the flat first
            // frame.
            AddPoint(point);
        }

        private void Draw(Point p)
        {
            // The deltas may be negative; the face proportions then mirror across the start point,
            // since they are not normalized.
            var dx = p.X - StartPoint.X;
            var dy = p.Y - StartPoint.Y;
            var x = StartPoint.X;
            var y = StartPoint.Y;
            pg = null;
            var width = dx;
            var height = dy;
            // The inset is 0, so every inset term below adds nothing and the corners sit exactly
            // on the 0.3/0.7 grid lines.
            var inset = 0.0;
            // Solid edges are the four sides of the front face (x 0..0.7w, y 0.3h..h), the right
            // and top sides of the back face (x 0.3w..w, y 0..0.7h) and the connectors from the
            // front top-left, top-right and bottom-right corners. For example, start (0,0) and
            // point (100,200) give a front face of 0..70 by 60..200 and a back face of 30..100 by
            // 0..140.
            var pathGeometry = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure {
                        StartPoint = new Point(inset + x, height / 10.0 * 3.0 + inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(inset + x, height - inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(inset + x, height - inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width / 10.0 * 7.0 - inset + x, height - inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width / 10.0 * 7.0 - inset + x, height - inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width / 10.0 * 7.0 - inset + x, height / 10.0 * 3.0 + inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width / 10.0 * 7.0 - inset + x, height / 10.0 * 3.0 + inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(inset + x, height / 10.0 * 3.0 + inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width - inset + x, height / 10.0 * 7.0 - inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width - inset + x, inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width - inset + x, inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width / 10.0 * 3.0 + inset + x, inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(inset + x, height / 10.0 * 3.0 + inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width / 10.0 * 3.0 + inset + x, inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width / 10.0 * 7.0 - inset + x, height / 10.0 * 3.0 + inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width - inset + x, inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width / 10.0 * 7.0 - inset + x, height - inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width - inset + x, height / 10.0 * 7.0 - inset + y), true)
                        }
                    }
                }
            };
            // Hidden edges are the left and bottom sides of the back face and the connector from
            // the front bottom-left corner to the back corner at (0.3w, 0.7h).
            var pathGeometry2 = new PathGeometry
            {
                Figures = new PathFigureCollection {
                    new PathFigure {
                        StartPoint = new Point(width / 10.0 * 3.0 + inset + x, inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width / 10.0 * 3.0 + inset + x, height / 10.0 * 7.0 - inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(width / 10.0 * 3.0 + inset + x, height / 10.0 * 7.0 - inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width - inset + x, height / 10.0 * 7.0 - inset + y), true)
                        }
                    },
                    new PathFigure {
                        StartPoint = new Point(inset + x, height - inset + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(new Point(width / 10.0 * 3.0 + inset + x, height / 10.0 * 7.0 - inset + y), true)
                        }
                    }
                }
            };
            // Union merges the solid and dashed outlines into one geometry that can be filled.
            pg = Geometry.Combine(pathGeometry.GetWidenedPathGeometry(mypen), pathGeometry2.GetWidenedPathGeometry(dashPen), GeometryCombineMode.Union, null);
            using (var drawingContext = dv.RenderOpen())
            {
                drawingContext.DrawGeometry(mypen.Brush, null, pg);
            }
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            // Every intermediate point is kept, but only the latest one defines the box.
            PointList.Add(p);
            Draw(p);
        }
    }
}
