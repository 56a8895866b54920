/*
 * Live preview of an isosceles trapezoid dragged out from StartPoint. Each AddPoint appends the
 * point and redraws the shape in the box spanned by StartPoint and that point. The shape is stored
 * in pg as a filled area or as an outline widened by the round-joined pen, and is filled into dv,
 * replacing the previous frame.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 等腰梯形
    /// </summary>
    public class PreviewIsoscelesTrapezoid : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;
        public PreviewIsoscelesTrapezoid(Point point, bool isFill)
            : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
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
            double w = p.X - this.StartPoint.X;
            double h = p.Y - this.StartPoint.Y;
            // The short edge lies on StartPoint's row from 30% to 70% of the width, and the long
            // edge spans the full width on the far row, so both slanted sides are equally long.
            // Example: StartPoint (0,0) and p (100,50) give (30,0), (0,50), (100,50) and (70,0);
            // dragging upward puts the short edge at the bottom.
            PathGeometry trapezoid = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint=new Point(w*0.3+StartPoint.X,StartPoint.Y),
                        IsClosed=true,
                        Segments=new PathSegmentCollection()
                        {
                            new LineSegment(new Point(StartPoint.X,StartPoint.Y+h), true),
                            new LineSegment(new Point(StartPoint.X+w,StartPoint.Y+h), true),
                            new LineSegment(new Point(w*0.7+StartPoint.X,StartPoint.Y), true),

                        }
                    }
                }
            };
            this.pg = null;
            // A filled shape is unioned with an empty geometry only to become a PathGeometry. An
            // outline is widened by mypen so that filling it paints the stroke.
            if (IsFill)
            {
                this.pg = Geometry.Combine(trapezoid, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                this.pg = trapezoid.GetWidenedPathGeometry(mypen);
            }
            using (DrawingContext dc = dv.RenderOpen())
            {
                // Drawn as a fill with no pen in both cases.
                dc.DrawGeometry(mypen.Brush, null, this.pg);
            }
        }

    }
}
