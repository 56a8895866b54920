/*
 * Shows a live right-triangle preview while a shape is dragged. The start point stays fixed and
 * each new point becomes the opposite corner. The constructor takes its pen from the shared
 * graphical settings and draws once at the start point. Each AddPoint appends to PointList and
 * redraws from the newest point alone, replacing whatever dv held before.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 画图形时，画点时给予图片提示(直角三角形)
    /// </summary>
    public class PreviewRightAngleTriangle : PreviewDrawingVisual
    {
        /// <summary>
        /// Fixed corner that every redraw measures from; set once in the constructor.
        /// </summary>
        public Point StartPoint;
        /// <summary>
        /// Chosen at construction: true previews a solid area, false previews only the outline
        /// stroke.
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 画图形时，画点时给予图片提示(直角三角形)
        /// </summary>
        public PreviewRightAngleTriangle(Point point, bool isFill) : base(point)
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
            // Both fields must be set before Draw runs, because Draw reads them.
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
            // Offsets from the fixed corner to the current point; they are negative when the drag
            // goes left or up, which mirrors the triangle.
            var xStep = p.X - StartPoint.X;
            var yStep = p.Y - StartPoint.Y;
            var sg = new StreamGeometry();
            using (var ctx = sg.Open())
            {
                // With StartPoint (10,10) and p (50,40) the vertices are (10,10), (50,40) and
                // (10,40), so the right angle sits at (10,40), below the start point.
                ctx.BeginFigure(new Point(StartPoint.X, StartPoint.Y), IsFill, true);
                ctx.LineTo(new Point(StartPoint.X + xStep, StartPoint.Y + yStep), true, false);
                ctx.LineTo(new Point(StartPoint.X, StartPoint.Y + yStep), true, false);
            }

            pg = null;

            if (IsFill)
            {
                // Union with an empty geometry turns the closed stream into a PathGeometry that
                // covers the triangle's area.
                pg = Geometry.Combine(sg, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                // Widening turns the stroke into its own filled area, so a brush with no pen still
                // shows an outline of the pen's thickness.
                pg = sg.GetWidenedPathGeometry(mypen);
            }
            //确认
            using (DrawingContext dc = dv.RenderOpen())
            {
                // No pen is passed because pg already holds either the area or the widened stroke;
                // RenderOpen replaces the previous preview.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
