/*
 * Shows a live dome, a half ellipse standing on an elliptical base, while a shape is dragged out.
 * Each AddPoint redraws it inside the box from the fixed start point to the latest point. Two
 * solid arcs form the dome and one half of the base, and a dashed arc forms the other half of the
 * base. All three are widened into one geometry and filled with the pen brush.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewHalfBall : PreviewDrawingVisual
    {
        public System.Windows.Point StartPoint;
        /// <summary>
        /// Same as mypen but dashed, two units on and two off, measured in multiples of the
        /// thickness.
        /// </summary>
        private Pen dashpen;

        #region ====预览半球构造函数====

        public PreviewHalfBall(System.Windows.Point point) : base(point)
        {
            //设置画笔
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            dashpen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),
                DashStyle = new DashStyle(new List<double> {2, 2}, 0)
            };
            StartPoint = point;
            Draw(point);
        }

        #endregion ====预览半球构造函数====

        //鼠标移动变化，增加点
        public override void AddPoint(System.Windows.Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        //画半球
        private void Draw(System.Windows.Point p)
        {
            double width = p.X - StartPoint.X, height = p.Y - StartPoint.Y;
            pg = null;
            double a = width;
            double b = height;
            double x0 = StartPoint.X;
            double x1 = width + StartPoint.X;
            // The base sits 0.8 of the way from the start point: dragging from (0,0) to (100,100)
            // gives y0 = 80, a base ellipse with radii 50 and 10 centred at (50,80), and a dome
            // with radii 50 and 80 that reaches up to y = 0.
            double y0 = StartPoint.Y + height * 0.8;
            // x0 and x1 lie on each ellipse's diameter, so every arc is exactly half an ellipse.
            // The sweep follows the sign of width times height, which keeps the dome bulging
            // toward the start point's row, with the solid base half on the other side, whichever
            // way the drag goes.
            PathGeometry myPathGeometry = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new System.Windows.Point(x0, y0),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(new System.Windows.Point(x1, y0),
                                new System.Windows.Size(Math.Abs(a / 2), Math.Abs(b / 10)), 0.0, true,
                                height * width < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new System.Windows.Point(x0, y0),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(new System.Windows.Point(x1, y0),
                                new System.Windows.Size(Math.Abs(a / 2), Math.Abs(b * 0.8)), 0.0, true,
                                height * width > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    }
                }
            };
            // The dashed arc reuses the base radii with the opposite sweep to the solid base arc,
            // so it draws the other half of the base ellipse.
            PathGeometry myPathGeometry2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new System.Windows.Point(x0, y0),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(new System.Windows.Point(x1, y0),
                                new System.Windows.Size(Math.Abs(a / 2), Math.Abs(b / 10)), 0.0, true,
                                height * width > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, true)
                        }
                    }
                }
            };
            PathGeometry dashgeometry = myPathGeometry2.GetWidenedPathGeometry(dashpen);
            // Widening turns the strokes into areas, so the dashes survive the union and a single
            // DrawGeometry with no pen draws everything.
            pg = Geometry.Combine(myPathGeometry.GetWidenedPathGeometry(mypen),
                dashgeometry, GeometryCombineMode.Union, null);
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
