/*
 * Shows a live trapezoid preview inside the box spanned from StartPoint to the current point. Its
 * left side is vertical and its top edge covers the first 30% of the width. The constructor takes
 * its pen from the shared graphical settings and draws once. Each AddPoint appends to PointList
 * and redraws from the newest point, replacing the previous content of dv.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 画图形时，画点时给予图片提示(梯形)
    /// </summary>
    public class PreviewTrapezoid : PreviewDrawingVisual
    {
        /// <summary>
        /// Fixed corner that all vertices are measured from.
        /// </summary>
        public Point StartPoint;
        /// <summary>
        /// True previews a solid area, false only the widened outline.
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 画图形时，画点时给予图片提示(梯形)
        /// </summary>
        public PreviewTrapezoid(Point point, bool isFill) : base(point)
        {
            //笔的样式
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = Common.Utility.WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(Common.Utility.WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            StartPoint = point;
            Draw(point);
        }

        /// <summary>
        /// 添加坐标点
        /// </summary>
        /// <param name="p"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        private void Draw(Point p)
        {
            // Width of the top edge: 30% of the horizontal drag, negative when dragging left.
            var avgStep = (p.X - StartPoint.X) * 0.3;
            var xStep = (p.X - StartPoint.X);
            var yStep = (p.Y - StartPoint.Y);

            var sg = new StreamGeometry();
            using (var ctx = sg.Open())
            {
                // With StartPoint (0,0) and p (100,50) the vertices are (30,0), (100,50), (0,50)
                // and (0,0). Closing the figure joins (0,0) back to (30,0), which forms the top
                // edge.
                ctx.BeginFigure(new Point(avgStep + StartPoint.X, StartPoint.Y), IsFill, true);
                ctx.LineTo(new Point(StartPoint.X + xStep, StartPoint.Y + yStep), true, true);
                ctx.LineTo(new Point(StartPoint.X, yStep + StartPoint.Y), true, true);
                ctx.LineTo(new Point(StartPoint.X, StartPoint.Y), true, true);
            }

            pg = null;

            if (IsFill)
            {
                // Union with an empty rectangle converts the closed figure into a PathGeometry
                // that covers its area.
                pg = Geometry.Combine(sg, new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                // The stroke is widened into an area so the single brush fill below shows only the
                // outline.
                pg = sg.GetWidenedPathGeometry(mypen);
            }


            //确认
            using (DrawingContext dc = dv.RenderOpen())
            {
                // Drawn without a pen since pg already holds the area to show.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
