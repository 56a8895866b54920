/*
 * Shows a live straight-line preview from the fixed StartPoint to the latest point, solid or
 * dashed as chosen at construction. Each AddPoint records the point and redraws the single
 * segment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewPointLine : PreviewDrawingVisual
    {
        public Point StartPoint;

        public bool IsDash;

        public PreviewPointLine(Point point, bool isDash) : base(point)
        {
            IsDash = isDash;
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            // The dash style must be set before Freeze, because a frozen pen can no longer be
            // changed.
            if (isDash)
            {
                mypen.DashStyle = new DashStyle(new List<double>
                {
                    2, 2
                }, 0);
            }
            mypen.Freeze();

            StartPoint = point;

            Draw(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);

            Draw(PointList.Last());

        }


        /// <summary>
        /// The segment is widened with the pen, so dashing yields separate pieces, and the result
        /// is filled with the pen's brush rather than stroked.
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


            PathGeometry pga = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint=new Point(StartPoint.X, StartPoint.Y),
                        IsClosed=false,
                        Segments=new PathSegmentCollection()
                        {
                                new LineSegment(new Point(p.X,p.Y),true)
                        }
                    }
                }
            };
            // With the round-capped pen, a zero-length first segment still widens into a dot of
            // pen thickness.
            pg = pga.GetWidenedPathGeometry(mypen);


            using (DrawingContext dc = dv.RenderOpen())
                dc.DrawGeometry(mypen.Brush, null, pg);
        }
    }

}
