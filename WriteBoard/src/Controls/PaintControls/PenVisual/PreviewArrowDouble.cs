/*
 * Shows a live preview of a straight line with an arrowhead at both ends, running from the press
 * point to the latest pointer position. Each AddPoint stores the point and rebuilds the whole
 * shape from scratch into dv, so only the newest position matters. The size of the arrowheads
 * follows WinBoardPara.GraphicalThickness as read at each redraw. The stroke width comes from the
 * pen fixed in the constructor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
   public class PreviewArrowDouble : PreviewDrawingVisual
    { 


        /// <summary>
        /// Fixed tail of the arrow; every redraw measures from here.
        /// </summary>
        public  Point StartPoint;

        

        public PreviewArrowDouble(Point point):base(point)
        { 


            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            StartPoint = point;
            // Draws a zero-length arrow at the press point so something shows before the pointer
            // moves.
            Draw(point);
            
        }

     


        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            // Earlier points stay in PointList but have no effect on the shape.
            Draw(PointList.Last());
        }


        private void Draw(Point p)
        {
            var w = System.Math.Abs(p.X - StartPoint.X);
            var h = System.Math.Abs(p.Y - StartPoint.Y);

            var endPointX = p.X;
            var endPointY = p.Y;
            // Re-read on every redraw; it sets the barb size computed below.
            PenThickness = WinBoardPara.GraphicalThickness;
            if (w==0)
            {
                w = 1;
            }

            if (h==0)
            {
                h = 1;
            }

 
            var offsetX = p.X > StartPoint.X ? StartPoint.X : p.X;
            var offsetY = p.Y > StartPoint.Y ? StartPoint.Y : p.Y;
            pg = null;

            // This angle points from the tip back toward the start. Atan2 returns 0 when both
            // points coincide, so the heads are still drawn around a single point.
            var arc1 = System.Math.Atan2(0 - endPointY + StartPoint.Y, 0 - endPointX + StartPoint.X);
            var sinArc1 = System.Math.Sin(arc1);
            var cosArc1 = System.Math.Cos(arc1);
            // p1 and p2 each step 3 × thickness back along the shaft and 3 × thickness to one
            // side, which gives barbs at 45°. For start (0,0), end (100,0) and thickness 2 the
            // angle is π, p1 is (94,-6) and p2 is (94,6).
            var p1 = new Point(
                endPointX + 3 * PenThickness * cosArc1 - 3 * PenThickness * sinArc1,
                endPointY + 3 * PenThickness * sinArc1 + 3 * PenThickness * cosArc1);
            var p2 = new Point(
                endPointX + 3 * PenThickness * cosArc1 + 3 * PenThickness * sinArc1,
                endPointY - 3 * PenThickness * cosArc1 + 3 * PenThickness * sinArc1);
            var p3 = new Point(
                endPointX,
                endPointY);
            // The tail head is built the same way with the opposite angle; in the example above p4
            // is (6,6) and p5 is (6,-6).
            var arc2 = System.Math.Atan2(endPointY - StartPoint.Y, endPointX - StartPoint.X);
            var sinArc2 = System.Math.Sin(arc2);
            var cosArc2 = System.Math.Cos(arc2);
             var p4 = new Point(
                StartPoint.X + 3 * PenThickness * cosArc2 - 3 * PenThickness * sinArc2,
                StartPoint.Y + 3 * PenThickness * sinArc2 + 3 * PenThickness * cosArc2);
            var p5 = new Point(
                StartPoint.X + 3 * PenThickness * cosArc2 + 3 * PenThickness * sinArc2,
                StartPoint.Y - 3 * PenThickness * cosArc2 + 3 * PenThickness * sinArc2);

            
            // Five open strokes: the shaft, two barbs meeting at the tip, and two barbs meeting at
            // the tail.
            pg = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = StartPoint,
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                p3,
                                true)
                        }
                    },
                     new PathFigure
                    {
                        StartPoint = p2,
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                p3,
                                true)
                        }
                    },
                      new PathFigure
                    {
                        StartPoint = p3,
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                p1,
                                true)
                        }
                    },
                       new PathFigure
                    {
                        StartPoint = p5,
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                StartPoint,
                                true)
                        }
                    },
                         new PathFigure
                    {
                        StartPoint = StartPoint,
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                p4,
                                true)
                        }
                    }
                }
            };

            // Widening turns the strokes into an area that can be filled with the pen's brush; the
            // union with an empty rectangle yields a single PathGeometry.
            var tempPG = pg.GetWidenedPathGeometry(mypen);
            var tmp = tempPG.Bounds;
            pg = Geometry.Combine(tempPG, 
                         new RectangleGeometry(),
                         GeometryCombineMode.Union, null);
            
            // RenderOpen replaces dv's previous content, so the old preview disappears.
            using (var dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }

    }
}
