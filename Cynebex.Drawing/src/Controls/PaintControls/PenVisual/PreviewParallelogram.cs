/*
 * Shows a live parallelogram in the box from the press point to the newest drag point. The bottom
 * edge covers the first 70% of the width and the top edge the last 70%, so the top leans to the
 * right. Each AddPoint rebuilds the closed figure and draws it into dv, either filled or as a
 * round-joined widened outline, replacing the earlier frame.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using Cynebex.Drawing.Common.Utility;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    public class PreviewParallelogram : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;
        public PreviewParallelogram(Point point, bool isFill)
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
            // The first draw has zero size, so the shape collapses to the start point until the
            // pointer moves.
            Draw(point);
        }

        /// <summary>
        /// The redraw uses only the newest point. Earlier points change nothing on screen.
        /// </summary>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(this.PointList.Last());
        }

        private void Draw(Point p)
        {
            // Signed width flips the lean when the user drags to the left, and signed height flips
            // the shape vertically.
            double width = p.X - this.StartPoint.X;
            double height = p.Y - this.StartPoint.Y;
            this.pg = null;
            PathGeometry myPathGeometry = new PathGeometry()
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // Start (0,0) with p at (100,50) gives the corners (0,50), (70,50),
                        // (100,0) and (30,0): bottom-left, bottom-right, top-right, top-left.
                        StartPoint=new Point(this.StartPoint.X, height+this.StartPoint.Y),
                        IsClosed=true,
                         Segments=new PathSegmentCollection
                         {
                              new LineSegment(new Point( width*0.7+this.StartPoint.X,height+this.StartPoint.Y),true),
                              new LineSegment(new Point( width+this.StartPoint.X,this.StartPoint.Y),true),
                              new LineSegment(new Point(width*0.3+this.StartPoint.X, this.StartPoint.Y),true)
                         }
                    }
                }
            };
            // Fill mode turns the closed figure into a filled PathGeometry. Outline mode widens
            // its edges by the pen thickness.
            if (IsFill)
            {
                pg = Geometry.Combine(myPathGeometry, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                pg = myPathGeometry.GetWidenedPathGeometry(this.mypen);
            }
            // Each RenderOpen clears dv's earlier drawing before the new shape goes in.
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
