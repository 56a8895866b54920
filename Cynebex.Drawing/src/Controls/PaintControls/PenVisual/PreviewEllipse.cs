/*
 * Shows a live ellipse, as a ring or a filled shape, inside the rectangle dragged from the start
 * point to the latest point, redrawing the shared visual on each AddPoint.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    //椭圆虚拟
    public class PreviewEllipse : PreviewDrawingVisual
    {
        public Point StartPoint;

        public bool IsFill;

        public PreviewEllipse(Point point, bool isFill) : base(point)
        {
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            StartPoint = point;
            Draw(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        private void Draw(Point p)
        {
            var width = Math.Abs(p.X - StartPoint.X);
            var height = Math.Abs(p.Y - StartPoint.Y);
            PenThickness = WinBoardPara.GraphicalThickness;
            // Clamping each side to four thicknesses keeps the radii positive: with thickness 3, a
            // drag 5 wide becomes 12, giving radius 4.5.
            if (width < PenThickness * 4.0)
            {
                width = PenThickness * 4.0;
            }
            if (height < PenThickness * 4.0)
            {
                height = PenThickness * 4.0;
            }
            // The box starts at the smaller corner coordinates, so a clamped size grows right and
            // down from there whatever the drag direction.
            var left = (p.X > StartPoint.X) ? StartPoint.X : p.X;
            var top = (p.Y > StartPoint.Y) ? StartPoint.Y : p.Y;
            // The radii are reduced by half the thickness so the outer edge of the widened ring
            // lies on the box.
            var ellipseGeometry = new EllipseGeometry(new Point(width / 2.0 + left, height / 2.0 + top), (width - WinBoardPara.GraphicalThickness) / 2.0, (height - WinBoardPara.GraphicalThickness) / 2.0);
            pg = null;
            if (!IsFill)
            {
                pg = ellipseGeometry.GetWidenedPathGeometry(mypen);
            }
            else
            {
                // Filled mode uses only the inner ellipse, without the stroke band.
                pg = ellipseGeometry.GetOutlinedPathGeometry();
            }
            using (var drawingContext = dv.RenderOpen())
            {
                drawingContext.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
