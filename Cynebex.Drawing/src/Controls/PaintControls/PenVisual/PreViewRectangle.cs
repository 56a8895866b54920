/*
 * Shows a live axis-aligned rectangle between the press point and the newest drag point. The four
 * corners are rebuilt on every AddPoint. The result is either filled or widened into an outline by
 * the pen, and drawn into dv so that it replaces the earlier frame.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Cynebex.Drawing.Common.Utility;
    public class PreviewRectangle : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;
        public PreviewRectangle(Point point, bool isFill)
            : base(point)
        {
            // LineJoin is not set, so the widened outline uses the pen's default miter joins and
            // keeps sharp corners.
            this.mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            this.IsFill = isFill;
            this.StartPoint = point;
            // The first draw has zero width and height, so nothing has size until the pointer
            // moves.
            Draw(point);
        }

        /// <summary>
        /// Only the newest point is used. Earlier entries in PointList do not change the drawn
        /// rectangle.
        /// </summary>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(this.PointList.Last());
        }

        private void Draw(Point p)
        {
            // Signed offsets let the rectangle grow in any direction from the start point.
            double width = p.X - this.StartPoint.X;
            double height = p.Y - this.StartPoint.Y;

            PathGeometry myPathGeometry = new PathGeometry()
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // Start (10,10) with p at (60,40) gives width 50 and height 30, and
                        // corners (10,10), (60,10), (60,40), (10,40). IsClosed adds the fourth
                        // edge.
                        StartPoint=new Point(this.StartPoint.X,this.StartPoint.Y),
                        IsClosed=true,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(this.StartPoint.X+width,this.StartPoint.Y),true),
                            new LineSegment(new Point(this.StartPoint.X+width,this.StartPoint.Y+height),true),
                            new LineSegment(new Point(this.StartPoint.X,this.StartPoint.Y+height),true)
                        }
                    }
                }
            };
            pg = null;
            // Fill mode keeps the whole area as a PathGeometry. Outline mode widens the edges by
            // the pen's thickness, centred on the corner path.
            if (IsFill)
            {
                pg = Geometry.Combine(myPathGeometry, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                pg = myPathGeometry.GetWidenedPathGeometry(this.mypen);
            }
            // Opening dv again replaces its earlier drawing, so each redraw shows a single
            // rectangle.
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
