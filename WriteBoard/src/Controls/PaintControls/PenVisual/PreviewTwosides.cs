/*
 * Draws a live preview shape that spans the box from a fixed start corner to the latest pointer
 * point. Seven lines are drawn: the two top corners each slope to a top-middle point 20% of the
 * height down, each side runs down to 80% of the height, both lower ends meet at a bottom-middle
 * point, and a centre line joins the top-middle and bottom-middle points. The constructor fixes
 * StartPoint and draws once. Each later AddPoint appends to PointList and rebuilds the whole shape
 * from StartPoint and the newest point, so only the latest shape is shown.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    //开矩形
    public class PreviewTwosides : PreviewDrawingVisual
    {
        private readonly Pen dashPen;
        /// <summary>
        /// Fixed anchor corner; every redraw measures its offsets from here, not from the previous
        /// point.
        /// </summary>
        public Point StartPoint;

        public PreviewTwosides(Point point) : base(point)
        {
            // This pen supplies both the widening thickness and the fill brush used in Draw.
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };

            dashPen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> {2, 2}, 0)
            };

            StartPoint = point;
            // The first draw has zero offsets, so all seven lines collapse onto the start point.
            AddPoint(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            // Only StartPoint and the newest point shape the drawing; earlier entries in PointList
            // have no effect on it.
            Draw(p);
        }

        private void Draw(Point p)
        {
            // Offsets may be negative, which mirrors the shape when the drag goes up or left.
            // Example: start (100,50) and p (300,250) give ex=200 and ey=200, so the top-middle
            // point is (200,90), the sides end at y=210 and the bottom-middle point is (200,250).
            double txtx = p.X - StartPoint.X;
            double txty = p.Y - StartPoint.Y;
            double x = StartPoint.X;
            double y = StartPoint.Y;

            pg = null;

            double ex = txtx;
            double ey = txty;

            // Because outEX is zero, every inset term adds nothing and the corner points sit
            // exactly on the box edges.
            double outEX = 0;
            PathGeometry rectGeo = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure //自上而下
                    {
                        StartPoint = new Point(outEX + x, outEX + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(ex/2+x, ey*0.2+outEX+y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(ex/2+x, ey*0.2+outEX+y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(ex-outEX+x, outEX+y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(ex-outEX+x, outEX+y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(ex-outEX+x, ey*0.8-outEX+y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(ex-outEX+x, ey*0.8-outEX+y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(ex/2+x, ey-outEX+y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(ex/2+x, ey-outEX+y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(outEX+x, ey*0.8-outEX+y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(outEX+x, ey*0.8-outEX+y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(outEX+x, outEX+y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(ex/2+x, ey*0.2+outEX+y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(ex/2+x, ey-outEX+y), true)
                        }
                    }
                }
            };

            pg = rectGeo.GetWidenedPathGeometry(mypen);
            // RenderOpen replaces the visual's previous content, so each drag step shows only the
            // newest shape.
            using (DrawingContext cc = dv.RenderOpen())
            {
                cc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
