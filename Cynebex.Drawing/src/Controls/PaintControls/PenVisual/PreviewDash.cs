/*
 * Draws a freehand dashed stroke as the pointer moves, alternating dash and gap segments of fixed
 * length along the path. The constructor paints a round dot at the first point. Each AddPoint
 * walks from the last processed point toward the new one in whole steps and adds a new child
 * visual holding the dashes produced. The dash/gap state and the leftover distance carry over to
 * the next call.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewDash : PreviewDrawingVisual
    {
        /// <summary>
        /// End of the last whole step; any distance beyond it waits for the next call.
        /// </summary>
        private Point LastPoint;

        /// <summary>
        /// Whether the previous step was a dash, so the pattern continues across calls.
        /// </summary>
        private bool LastIsDash;

        public PreviewDash(Point point) : base(point)
        {
            mypen = new Pen(new SolidColorBrush(WinBoardPara.PenDashColor), WinBoardPara.PenDashThickness)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round
            };
            using (var drawingContext = dv.RenderOpen())
            {
                drawingContext.DrawEllipse(mypen.Brush, null, point, WinBoardPara.PenDashThickness / 2.0, WinBoardPara.PenDashThickness / 2.0);
            }
            LastIsDash = false;
            LastPoint = point;
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            var radius = mypen.Thickness / 2.0;
            var dx = p.X - LastPoint.X;
            var dy = p.Y - LastPoint.Y;
            var length = Math.Sqrt(dx * dx + dy * dy);
            // Each dash or gap is two pen thicknesses long. With thickness 4 the step is 8, and a
            // 20-unit move gives 2.5 steps, so two steps run (one dash, one gap) and LastPoint
            // ends 16 units along with 4 units left over.
            var step = radius * 4.0;
            var steps = length / step;
            dx /= length;
            dy /= length;
            var start = LastPoint;
            // A zero-length move gives 0 steps and is skipped; a move shorter than one step leaves
            // LastPoint where it was, so the distance adds up over later calls.
            if (steps > 0.0)
            {
                var pathGeometry = new PathGeometry();
                var pathFigureCollection = new PathFigureCollection();
                for (var i = 1; i <= steps; i++)
                {
                    var point = new Point(start.X + dx * step, start.Y + dy * step);
                    if (!LastIsDash)
                    {
                        LastIsDash = true;
                        pathFigureCollection.Add(new PathFigure {
                            StartPoint = start,
                            IsClosed = false,
                            Segments = new PathSegmentCollection {
                                new LineSegment(point, true)
                            }
                        });
                    }
                    else
                    {
                        LastIsDash = false;
                    }
                    start.X = point.X;
                    start.Y = point.Y;
                    // Gap ends are recorded in PointList as well as dash ends.
                    PointList.Add(start);
                }
                if (pathFigureCollection.Count == 0)
                {
                    LastPoint = start;
                    return;
                }
                pathGeometry.Figures = pathFigureCollection;
                var drawingVisual = new DrawingVisual();
                using (var drawingContext = drawingVisual.RenderOpen())
                {
                    drawingContext.DrawGeometry(null, mypen, pathGeometry);
                }
                LastPoint = start;
                // Each call that yields a dash adds its own child visual, so earlier dashes stay
                // on screen.
                Children.Add(drawingVisual);
            }
        }
    }
}
