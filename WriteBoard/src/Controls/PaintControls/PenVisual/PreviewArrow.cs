/*
 * Shows a live arrow while dragging: a shaft from the fixed StartPoint to the latest pointer
 * position, with a two-barbed head at that position. The constructor freezes a pen from the shared
 * graphical settings and draws once with both ends at the same point. Each AddPoint appends to
 * PointList and redraws from StartPoint to the newest point.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewArrow : PreviewDrawingVisual
    {

        public Point StartPoint;

        public PreviewArrow(Point point) : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };

            // Frozen after setup; the same pen widens every redraw.
            mypen.Freeze();

            StartPoint = point;

            Draw(point);
        }

        public override void AddPoint(Point p , bool LastOne = false)
        {
            PointList.Add(p);

            Draw(PointList.Last());

        }


        /// <summary>
        /// Rebuilds the whole arrow for point p and replaces the geometry in pg.
        /// </summary>
        private void Draw(Point p)
        {
            var width = System.Math.Abs(p.X - StartPoint.X);
            var height = System.Math.Abs(p.Y - StartPoint.Y);
            var corner = p;
            PenThickness = WinBoardPara.GraphicalThickness;

            if (width == 0) width = 1;
            if (height == 0) height = 1;

            double owidth = p.X > StartPoint.X ? StartPoint.X : p.X;
            double oheight = p.Y > StartPoint.Y ? StartPoint.Y : p.Y;



            pg = null;
            //小箭头

            double angle1 = System.Math.Atan2(-corner.Y + StartPoint.Y, -corner.X + StartPoint.X);

            // angle1 points from the tip back toward StartPoint. When both coincide, Atan2(0,0)
            // returns 0, so the first head opens toward +X.
            double sin1 = System.Math.Sin(angle1);
            double cos1 = System.Math.Cos(angle1);

            // Each barb end lies 3×thickness back along the shaft and 3×thickness to one side,
            // giving 45° barbs. For example, thickness 2, start (0,0) and tip (100,0) give cos −1,
            // sin 0, la1 (94,−6) and la2 (94,6).
            Point la1 = new Point(corner.X + (3 * PenThickness * cos1) - (3 * PenThickness * sin1), corner.Y + (3 * PenThickness * sin1) + (3 * PenThickness * cos1));
            Point lb1 = new Point(corner.X, corner.Y);
            Point la2 = new Point(corner.X + (3 * PenThickness * cos1) + (3 * PenThickness * sin1), corner.Y - (3 * PenThickness * cos1) + (3 * PenThickness * sin1));

            // The three open figures (shaft, la2 to tip, tip to la1) are widened together, so
            // their round caps merge at the tip.
            PathGeometry pgb = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint=new Point(StartPoint.X, StartPoint.Y),
                        IsClosed=false,
                        Segments=new PathSegmentCollection()
                        {
                            new LineSegment(new Point(lb1.X,lb1.Y),true)
                        }
                    } ,
                    new PathFigure()
                    {
                        StartPoint=new Point(la2.X, la2.Y),
                        IsClosed=false,
                        Segments=new PathSegmentCollection()
                        {
                            new LineSegment(new Point(lb1.X,lb1.Y),true)
                        }
                    } ,
                     new PathFigure()
                    {
                        StartPoint=new Point(lb1.X, lb1.Y),
                        IsClosed=false,
                        Segments=new PathSegmentCollection()
                        {
                            new LineSegment(new Point(la1.X,la1.Y),true)
                        }
                    }
                }
            };
            pg = pgb.GetWidenedPathGeometry(mypen);


            // The result is filled without a pen because pg already includes the stroke width.
            using (DrawingContext dc = dv.RenderOpen())
                dc.DrawGeometry(mypen.Brush, null, pg);
        }
    }
}
