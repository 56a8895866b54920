/*
 * Shows a live preview of an ellipse, outlined or filled, inscribed in the box between the press
 * point and the latest pointer position. Each AddPoint stores the point and redraws dv from
 * scratch.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewEllipse : PreviewDrawingVisual
    {
        public bool IsFill;

        public Point StartPoint;

        public PreviewEllipse(Point point, bool isFill) : base(point)
        {
            StartPoint = point;
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            Draw(point);
        }


        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }


        private void Draw(Point p)
        {
            var w = System.Math.Abs(p.X - StartPoint.X);
            var h = System.Math.Abs(p.Y - StartPoint.Y);

            PenThickness = WinBoardPara.GraphicalThickness;
            // Each side is kept at four thicknesses or more so the radii stay positive. With
            // thickness 2, start (50,50) and pointer (52,90), w becomes 8 and h stays 40, giving
            // centre (54,70) and radii 3 and 19.
            if (w<PenThickness*4)
            {
                w = PenThickness*4;
            }

            if (h<PenThickness*4)
            {
                h = PenThickness*4;
            }

            // Taking the smaller coordinates as the corner lets the drag go in any direction.
            var offsetX = p.X > StartPoint.X ? StartPoint.X : p.X;
            var offsetY = p.Y > StartPoint.Y ? StartPoint.Y : p.Y;

            var drawEllipse =
                new EllipseGeometry
                {
                    Center = new Point(w / 2 + offsetX, h / 2 + offsetY),
                    RadiusX = (w - WinBoardPara.GraphicalThickness) / 2,
                    RadiusY = (h - WinBoardPara.GraphicalThickness) / 2
                };


            pg=null;
            // Filled mode shows the outlined area; otherwise the pen-widened ring is shown.
            if (!IsFill)
                pg = drawEllipse.GetWidenedPathGeometry(mypen);
            else
                pg = drawEllipse.GetOutlinedPathGeometry();

            // RenderOpen replaces the previous preview held in dv.
            using (var dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
