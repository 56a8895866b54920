/*
 * Draws a freehand dashed stroke as the pointer moves. Each movement is walked in fixed-length
 * steps that alternate between drawing a dash and leaving a gap. The constructor paints a round
 * dot at the press point into dv. Each AddPoint that completes at least one dash adds a new
 * DrawingVisual child holding those dashes. LastPoint and LastIsDash carry the step position and
 * the dash/gap phase from one call to the next.
 */
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewDash : PreviewDrawingVisual
    {
        private bool LastIsDash;
        private System.Windows.Point LastPoint = new System.Windows.Point();

        public PreviewDash(System.Windows.Point point) : base(point)
        {
            mypen = new Pen(new SolidColorBrush(WinBoardPara.PenDashColor), WinBoardPara.PenDashThickness)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round
            };;


            using (var dc = dv.RenderOpen())
            {
                dc.DrawEllipse(mypen.Brush, null, point, WinBoardPara.PenDashThickness / 2,
                               WinBoardPara.PenDashThickness / 2);
            }
            LastIsDash = false;
            LastPoint = point;
        }

        public override void AddPoint(System.Windows.Point p, bool LastOne = false)
        {
            double dx, dy;
            // The step length is four radii, that is twice the pen thickness; thickness 4 gives
            // 8-unit steps.
            var dotsRadio = mypen.Thickness/2;
            dx = p.X - LastPoint.X;
            dy = p.Y - LastPoint.Y;

            var length = System.Math.Sqrt(dx*dx + dy*dy);
            var dotsdistance = dotsRadio*4;
            // k is fractional and the loop takes only whole steps. A 20-unit move with 8-unit
            // steps makes two steps and leaves 4 units, which are measured again from the new
            // LastPoint on the next call.
            var k = length/dotsdistance;
            dx /= length;
            dy /= length;

            var CurPoint = LastPoint;
            // A move shorter than one step runs no iterations. A zero-length move gives k of 0
            // here, so its NaN direction from the division above is never used.
            if (k > 0)
            {
                var tmp = new PathGeometry();
                var fc = new PathFigureCollection();
                for (var i = 1; i <= k; i++)
                {
                    var NewPoint = new System.Windows.Point(CurPoint.X + dx*dotsdistance,
                                                            CurPoint.Y + dy*dotsdistance);

                    // Steps alternate between dash and gap, continuing the phase left by the
                    // previous call.
                    if (!LastIsDash)
                    {
                        LastIsDash = true;
                        fc.Add(new PathFigure
                            {
                                StartPoint = CurPoint,
                                IsClosed = false,
                                Segments = new PathSegmentCollection
                                {
                                    new LineSegment(NewPoint, true)
                                }
                            });
                    }
                    else
                    {
                        LastIsDash = false;
                    }

                    CurPoint.X = NewPoint.X;
                    CurPoint.Y = NewPoint.Y;
                    // PointList receives the stepped positions, not the raw pointer samples.
                    PointList.Add(CurPoint);
                }
                // Either only gaps were stepped or no whole step fitted; nothing is drawn, and
                // LastPoint moves to where stepping stopped.
                if (fc.Count == 0)
                {
                    LastPoint = CurPoint;
                    return;
                }
                else
                {
                    tmp.Figures = fc;
                    var myDv = new DrawingVisual();

                    using (var dc = myDv.RenderOpen())
                    {
                        // The dashes are stroked with the round-capped pen rather than filled, so
                        // each one ends in rounded caps.
                        dc.DrawGeometry(null, mypen, tmp);
                    }
                    LastPoint = CurPoint;
                    // Each call adds its own child visual, so earlier dashes stay on screen.
                    Children.Add(myDv);
                }
            }
        }
    }
}
