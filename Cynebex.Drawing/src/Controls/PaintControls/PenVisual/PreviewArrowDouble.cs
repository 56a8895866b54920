/*
 * Shows a live double-headed arrow from the fixed start point to the latest point while dragging.
 * Each AddPoint appends the point and redraws. The shaft and the four wing strokes are rebuilt,
 * widened with the round-capped pen, merged and filled into the shared visual, replacing its
 * previous content.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    //双箭头虚拟
    public class PreviewArrowDouble : PreviewDrawingVisual
    {
        /// <summary>
        /// Anchor fixed at construction; every redraw measures the arrow from here.
        /// </summary>
        public Point StartPoint;

        public PreviewArrowDouble(Point point) : base(point)
        {
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            StartPoint = point;
            // On the first draw the tip equals the start, so both angles are atan2(0, 0), which is
            // 0, and only a small wing shape at the start point appears.
            Draw(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        private void Draw(Point p)
        {
            var tip = p;
            // Wing size follows the thickness setting read on every redraw.
            PenThickness = WinBoardPara.GraphicalThickness;
            pg = null;
            // Angle pointing from the tip back toward the start, so the end wings trail behind the
            // tip.
            var reverseAngle = Math.Atan2(-tip.Y + StartPoint.Y, -tip.X + StartPoint.X);
            var sin = Math.Sin(reverseAngle);
            var cos = Math.Cos(reverseAngle);
            // Each wing is the backward unit direction rotated by plus or minus 45 degrees and
            // scaled by 3 times the thickness times √2; with thickness 2, start (0,0) and tip
            // (10,0) the end wings land at (4,-6) and (4,6).
            var endWingA = new Point(tip.X + 3.0 * PenThickness * cos - 3.0 * PenThickness * sin, tip.Y + 3.0 * PenThickness * sin + 3.0 * PenThickness * cos);
            var endWingB = new Point(tip.X + 3.0 * PenThickness * cos + 3.0 * PenThickness * sin, tip.Y - 3.0 * PenThickness * cos + 3.0 * PenThickness * sin);
            var endPoint = new Point(tip.X, tip.Y);
            var angle = Math.Atan2(tip.Y - StartPoint.Y, tip.X - StartPoint.X);
            sin = Math.Sin(angle);
            cos = Math.Cos(angle);
            // The same construction on the forward angle makes the start wings point toward the
            // tip, here at (6,6) and (6,-6).
            var startWingA = new Point(StartPoint.X + 3.0 * PenThickness * cos - 3.0 * PenThickness * sin, StartPoint.Y + 3.0 * PenThickness * sin + 3.0 * PenThickness * cos);
            var startWingB = new Point(StartPoint.X + 3.0 * PenThickness * cos + 3.0 * PenThickness * sin, StartPoint.Y - 3.0 * PenThickness * cos + 3.0 * PenThickness * sin);
            pg = new PathGeometry
            {
                Figures = new PathFigureCollection {
                    new PathFigure {
                        StartPoint = StartPoint,
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(endPoint, true)
                        }
                    },
                    new PathFigure {
                        StartPoint = endWingB,
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(endPoint, true)
                        }
                    },
                    new PathFigure {
                        StartPoint = endPoint,
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(endWingA, true)
                        }
                    },
                    new PathFigure {
                        StartPoint = startWingB,
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(StartPoint, true)
                        }
                    },
                    new PathFigure {
                        StartPoint = StartPoint,
                        IsClosed = false,
                        Segments = new PathSegmentCollection {
                            new LineSegment(startWingA, true)
                        }
                    }
                }
            };
            var pathGeometry = pg.GetWidenedPathGeometry(mypen);
            // Union with an empty rectangle merges the widened strokes into one PathGeometry,
            // which is then filled with no outline pen.
            pg = Geometry.Combine(pathGeometry, new RectangleGeometry(), GeometryCombineMode.Union, null);
            // RenderOpen replaces whatever the visual held, so only the latest arrow is shown.
            using (var drawingContext = dv.RenderOpen())
            {
                drawingContext.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
