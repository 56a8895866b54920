/*
 * Shows a live wireframe pyramid inside the box from the press point to the newest drag point.
 * Five edges are solid: the base front, the base right side and the three edges up to the apex.
 * Three edges meeting at one base corner are dashed. Each edge set is widened by its own pen, the
 * two are joined into one filled geometry, and that geometry replaces the content of dv on every
 * AddPoint. There is no fill mode.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Cynebex.Drawing.Common.Utility;
    public class PreviewRectangularPyramid : PreviewDrawingVisual
    {
        public Point StartPoint;
        /// <summary>
        /// Has no brush of its own. Its widened outline is filled with mypen's brush, so dashed and
        /// solid edges share one colour.
        /// </summary>
        private readonly System.Windows.Media.Pen dashPen;

        public PreviewRectangularPyramid(Point point)
            : base(point)
        {
            this.mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            // The dash pattern is counted in multiples of the pen thickness: each dash and each
            // gap is twice the thickness long.
            this.dashPen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> { 2, 2 }, 0)
            };
            this.StartPoint = point;
            // The constructor calls AddPoint rather than Draw, so the start point is also added to
            // PointList before the first draw.
            this.AddPoint(point);
        }

        /// <summary>
        /// Draws from p directly. Only the newest point sets the box.
        /// </summary>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(p);
        }

        private void Draw(Point p)
        {
            // Signed width and height mirror the pyramid when the user drags left or up.
            double width = p.X - this.StartPoint.X;
            double height = p.Y - this.StartPoint.Y;
            double startX = this.StartPoint.X;
            double startY = this.StartPoint.Y;
            this.pg = null;
            double wi = width;
            double he = height;
            // Because thick is 0, every ±thick term below leaves its coordinate unchanged.
            double thick = 0;
            // Solid edges, each one an open two-point figure. For a 100×100 box at (0,0): base
            // front (0,100)–(70,100), base right (70,100)–(100,60), and apex (50,0) to (0,100),
            // (70,100) and (100,60).
            PathGeometry rectPathGeometry = new PathGeometry()
            {
                Figures = new PathFigureCollection
                {
                     new PathFigure
                    {
                         // (0, he) is the front-left base corner, shared by a solid base edge and
                         // a solid apex edge.
                         StartPoint=new Point(thick+startX,he-thick+startY),
                         IsClosed=false,
                         Segments=new PathSegmentCollection
                         {
                             new LineSegment(new Point(wi*7/10 -thick+startX,he-thick+startY),true)
                         }
                    },
                    new PathFigure
                    {
                         StartPoint=new Point(wi*7/10-thick+startX,he-thick+startY),
                        IsClosed=false,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(wi-thick+startX,he*6/10 -thick+startY),true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint=new Point(thick+startX,he-thick+startY),
                        IsClosed=false,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(wi*5/10 +startX,thick+startY),true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint=new Point(wi*5/10 +startX, thick+startY),
                        IsClosed=false,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(wi*7/10 -thick+startX,he-thick+startY),true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint=new Point(wi*5/10 +startX, thick+startY),
                        IsClosed=false,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(wi-thick+startX,he*6/10 -thick+startY),true)
                        }
                    }
                }
            };

            // Dashed edges, all meeting at the corner (0.3w, 0.6h). With the 100×100 example that
            // corner is (30,60), joined to the apex (50,0), to (100,60) and to (0,100).
            PathGeometry dashPathGeometry = new PathGeometry()
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                         // Starts at the apex, the top centre of the box.
                         StartPoint=new Point(wi*5/10 +startX,thick+startY),
                        IsClosed=false,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(wi*3/10+thick+startX,he*6/10+thick+startY),true)
                        }
                    },
                    new PathFigure
                    {
                         StartPoint=new Point(wi-thick+startX,he*6/10 -thick+startY),
                        IsClosed=false,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(wi*3/10+thick+startX,he*6/10+thick+startY),true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint=new Point(wi*3/10+thick+startX,he*6/10+thick+startY),
                        IsClosed=false,
                        Segments=new PathSegmentCollection
                        {
                             new LineSegment(new Point(thick+startX,he-thick+startY),true),

                        }
                    }
                }
            };
            // Each set is widened by its own pen before the union, so the dash gaps survive as
            // real gaps in the filled result and the overlaps at shared corners merge.
            pg = Geometry.Combine(rectPathGeometry.GetWidenedPathGeometry(this.mypen), dashPathGeometry.GetWidenedPathGeometry(this.dashPen), GeometryCombineMode.Union, null);
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                // The pen's brush fills the combined outline. No pen is passed, because every edge
                // is already an area.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
