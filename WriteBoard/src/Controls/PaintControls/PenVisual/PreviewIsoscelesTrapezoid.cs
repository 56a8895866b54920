/*
 * Shows a live isosceles trapezoid, as an outline or filled, while a shape is dragged out from a
 * fixed start point; each AddPoint redraws it in the box up to the latest point and keeps the
 * geometry in pg.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewIsoscelesTrapezoid : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;

        #region ====预览等腰梯形构造函数====

        public PreviewIsoscelesTrapezoid(Point point, bool isFill) : base(point)
        {
            //设置画笔
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            StartPoint = point;
            Draw(point);
        }

        #endregion ====预览等腰梯形构造函数====

        //鼠标移动变化，增加点
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        //画等腰梯形
        private void Draw(Point p)
        {
            double width = p.X - StartPoint.X, height = p.Y - StartPoint.Y;
            // The short edge lies on the start point's row, from 0.3 to 0.7 of the width, and the
            // long edge spans the full width on the other row: dragging from (0,0) to (100,50)
            // gives (30,0), (0,50), (100,50) and (70,0).
            PathGeometry pathGeometry = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new Point(width * 0.3 + StartPoint.X, StartPoint.Y),
                        IsClosed = true,
                        Segments = new PathSegmentCollection { new LineSegment(new Point(StartPoint.X, StartPoint.Y + height), true),
                            new LineSegment(new Point(StartPoint.X+width, StartPoint.Y + height), true),
            new LineSegment(new Point(width *0.7 + StartPoint.X, StartPoint.Y), true)}
                    }
                }
            };
            pg = null;
            // Fills union the closed figure with an empty path, and outlines are widened by the
            // pen; both are drawn with the pen brush and no pen.
            if (IsFill)
            {
                pg = Geometry.Combine(pathGeometry, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                pg = pathGeometry.GetWidenedPathGeometry(mypen);
            }
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
