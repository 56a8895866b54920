/*
 * Shows a live pentagon while the user drags. The start point stays as one corner of a bounding
 * box, and each added point becomes the opposite corner. Five vertices are placed at fixed
 * fractions of that box. The shape is drawn either filled or as a pen-widened outline, and each
 * call replaces what was drawn in dv before.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using Cynebex.Drawing.Common.Utility;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    public class PreviewPentagon : PreviewDrawingVisual
    {
        /// <summary>
        /// The fixed corner of the bounding box. Every redraw measures from here.
        /// </summary>
        public Point StartPoint;
        public bool IsFill;
        public PreviewPentagon(Point point, bool isFill)
            : base(point)
        {
            this.mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            this.IsFill = isFill;
            this.StartPoint = point;
            // The first draw uses a zero-size box, so the shape starts out collapsed at the press
            // point.
            Draw(point);
        }

        /// <summary>
        /// Stores the point, then redraws from it. Only the newest point shapes the preview.
        /// </summary>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(this.PointList.Last());
        }

        private void Draw(Point p)
        {
            // Width and height are signed, so dragging left or up mirrors the pentagon instead of
            // failing.
            double width = p.X - this.StartPoint.X;
            double height = p.Y - this.StartPoint.Y;
            List<Point> pore = new List<Point>();
            // For a 100×100 box at (0,0) the vertices are (80.9,100), (19.1,100), (0,38.2), (50,0)
            // and (100,38.2). That is two bottom points, the left side, an apex at the top centre
            // and the right side.
            pore.Add(new Point() { X = this.StartPoint.X + width * 0.8090169943749480, Y = this.StartPoint.Y + height });
            pore.Add(new Point() { X = this.StartPoint.X + width * 0.1909830056250530, Y = this.StartPoint.Y + height });
            pore.Add(new Point() { X = this.StartPoint.X, Y = this.StartPoint.Y + height * 0.3819660112501050 });
            pore.Add(new Point() { X = this.StartPoint.X + width * 0.5, Y = this.StartPoint.Y });
            pore.Add(new Point() { X = this.StartPoint.X + width, Y = this.StartPoint.Y + height * 0.3819660112501050 });
            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext cont = sg.Open())
            {
                // The figure is closed. IsFill decides whether its inside is filled when it is
                // drawn directly.
                cont.BeginFigure(pore[0], IsFill, true);
                for (int i = 1; i < pore.Count; i++)
                {
                    cont.LineTo(pore[i], true, false);
                }
            }
            pg = null;
            // In outline mode, widening gives a ring as thick as the pen. In fill mode, the union
            // with an empty PathGeometry only changes the stream geometry into a PathGeometry that
            // keeps the whole area.
            if (!IsFill)
            {
                pg = sg.GetWidenedPathGeometry(this.mypen);
            }
            else
            {
                pg = Geometry.Combine(sg, new PathGeometry(), GeometryCombineMode.Union, null);

            }
            // RenderOpen throws away dv's earlier content, so only the newest pentagon stays
            // visible.
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                // The pen's brush serves as the fill, and no pen is passed, because an outline is
                // already widened into an area.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
