/*
 * Shows a live rhombus whose vertices sit at the midpoints of the four sides of the box from the
 * press point to the newest drag point. Each AddPoint rebuilds the closed four-point figure and
 * draws it into dv, either filled or as a pen-widened outline, replacing the earlier frame.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using Cynebex.Drawing.Common.Utility;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    public class PreviewRhombus : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;
        public PreviewRhombus(Point point, bool isFill)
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
            Draw(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(this.PointList.Last());
        }

        private void Draw(Point p)
        {

            // Signed sizes mirror the shape when the user drags up or left, and the midpoint
            // formulas still hold.
            double width = p.X - this.StartPoint.X;
            double height = p.Y - this.StartPoint.Y;
            // PenThickness is refreshed from WinBoardPara.GraphicalThickness on every redraw. The
            // outline width drawn here still comes from mypen, whose thickness was fixed in the
            // constructor.
            this.PenThickness = WinBoardPara.GraphicalThickness;
            this.pg = null;

            PathGeometry myPathGeometry = new PathGeometry()
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // Start (0,0) with p at (80,60) gives the vertices (0,30), (40,0), (80,30)
                        // and (40,60): left, top, right and bottom midpoints.
                        StartPoint=new Point(this.StartPoint.X, this.StartPoint.Y+height/2),
                        IsClosed=true,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(width/2+this.StartPoint.X, this.StartPoint.Y),true),
                            new LineSegment(new Point(width+this.StartPoint.X, height/2+this.StartPoint.Y),true),
                            new LineSegment(new Point(width/2+this.StartPoint.X, height+this.StartPoint.Y),true)
                        }
                    }
                }
            };
            // Fill mode keeps the whole area as a PathGeometry. Outline mode widens the edges with
            // round joins, so the four points come out rounded.
            if (IsFill)
            {
                pg = Geometry.Combine(myPathGeometry, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                pg = myPathGeometry.GetWidenedPathGeometry(this.mypen);
            }
            // Opening dv again replaces the previous frame, so only the newest rhombus shows.
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
