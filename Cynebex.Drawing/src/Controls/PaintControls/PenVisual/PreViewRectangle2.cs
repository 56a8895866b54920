/*
 * Shows a live rounded rectangle between the press point and the newest drag point. The box is
 * normalised to a top-left corner with positive size, given a fixed 10-pixel corner radius, and
 * drawn into dv, either filled or as a pen-widened outline, replacing the earlier frame on each
 * call.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewRectangle2 : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;
        public PreviewRectangle2(Point point, bool isFill)
            : base(point)
        {
            this.mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            this.IsFill = isFill;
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
            // Math.Abs keeps the size non-negative, because a Rect with a negative width or height
            // throws ArgumentException.
            double width = Math.Abs(p.X - this.StartPoint.X);
            double height = Math.Abs(p.Y - this.StartPoint.Y);

            // The top-left corner is the smaller coordinate on each axis. Start (50,50) with p at
            // (20,80) gives x 20, y 50 and a 30×30 box.
            double x = p.X > StartPoint.X ? StartPoint.X : p.X;
            double y = p.Y > StartPoint.Y ? StartPoint.Y : p.Y;
            // The 10-pixel radius stays the same at every size, so a very small box comes out
            // almost fully rounded.
            RectangleGeometry circleGeometry = new RectangleGeometry()
            {
                RadiusX = 10,
                RadiusY = 10,
                Rect = new Rect(x, y, width, height),
            };
                               
            pg = null;
            // Fill mode keeps the rounded area. Outline mode widens its border by the pen
            // thickness.
            if (IsFill)
            {
                pg = Geometry.Combine(circleGeometry, new PathGeometry(), GeometryCombineMode.Union, null);

            }
            else
            {
                pg = circleGeometry.GetWidenedPathGeometry(this.mypen);
            }
            // Each RenderOpen replaces the previous frame in dv.
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
