/*
 * Shows a live isosceles triangle preview inside the box spanned from StartPoint to the current
 * point. The apex sits at the middle of the start edge and the base lies along the current point's
 * row. The constructor builds the pen from the shared graphical settings and draws once. Each
 * AddPoint appends to PointList and redraws from the newest point, replacing dv's content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 画图形时，画点时给予图片提示(三角形)
    /// </summary>
    public class PreviewTriangle : PreviewDrawingVisual
    {
        /// <summary>
        /// Fixed corner of the box the triangle is fitted into.
        /// </summary>
        public Point StartPoint;
        /// <summary>
        /// True fills the triangle, false draws only its widened outline.
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 画图形时，画点时给予图片提示(三角形)
        /// </summary>
        public PreviewTriangle(Point point, bool isFill) : base(point)
        {
            //笔的样式
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = Common.Utility.WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(Common.Utility.WinBoardPara.GraphicalColor)
            };
            // Set before Draw, which reads both fields.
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
            var xStep = p.X - StartPoint.X;
            var yStep = p.Y - StartPoint.Y;
            // Reloaded from the shared setting on every redraw; the stroke itself uses mypen,
            // whose thickness was fixed in the constructor.
            PenThickness =Common.Utility.WinBoardPara.GraphicalThickness;
            var sg = new StreamGeometry();
            using (var ctx = sg.Open())
            {
                // With StartPoint (0,0) and p (80,60) the vertices are (80,60), (40,0) and (0,60):
                // the base runs along y 60 and the apex is centred above it.
                ctx.BeginFigure(new Point(StartPoint.X + xStep, StartPoint.Y + yStep), IsFill, true);
                ctx.LineTo(new Point(StartPoint.X + xStep / 2, StartPoint.Y), true, true);
                ctx.LineTo(new Point(StartPoint.X, StartPoint.Y + yStep), true, true);
            }
            pg = null;

            if (!IsFill)
            {
                // The pen sets no LineJoin, so the widened corners use WPF's default join.
                pg = sg.GetWidenedPathGeometry(mypen);
            }
            else
            {
                // Union with an empty rectangle gives a PathGeometry covering the triangle's area.
                pg = Geometry.Combine(sg, new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            //确认
            using (DrawingContext dc = dv.RenderOpen())
            {
                // Filled with no pen because pg is already the final area.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }

        List<Point> GetPoints(double w, double h, double left, double top)
        {
            return new List<Point>();
        }
    }
}
