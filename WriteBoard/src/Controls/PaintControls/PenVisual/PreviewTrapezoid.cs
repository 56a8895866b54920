/*
 * Draws the live preview of a right trapezoid between a fixed StartPoint and the current drag
 * point. The constructor takes the pen settings from WinBoardPara and draws once at the start
 * point. Each AddPoint appends the point and redraws the whole figure, replacing the previous
 * frame.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 梯形预览绘制类
    /// </summary>
    public class PreviewTrapezoid : PreviewDrawingVisual
    {
        #region 变量
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        #endregion 变量
        #region 构造方法
        /// <summary>
        /// 梯形预览构造方法
        /// </summary>
        /// <param name="point">起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewTrapezoid(Point point, bool isFill) : base(point)
        {
            mypen = new System.Windows.Media.Pen() { EndLineCap = System.Windows.Media.PenLineCap.Round, StartLineCap = System.Windows.Media.PenLineCap.Round, LineJoin = System.Windows.Media.PenLineJoin.Round, Thickness = WinBoardPara.GraphicalThickness, Brush = new System.Windows.Media.SolidColorBrush(WinBoardPara.GraphicalColor) };
            this.IsFill = isFill;
            this.StartPoint = point;
            // p equals StartPoint here, so every vertex collapses onto the start point.
            this.Draw(point);
        }
        #endregion 构造方法
        #region 方法
        /// <summary>
        /// 添加路径点
        /// </summary>
        /// <param name="p">点</param>
        /// <param name="LastOne">是否为最后</param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            // Only the newest point matters for the shape.
            this.Draw(this.PointList.Last());
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="p">末端点</param>
        private void Draw(Point p)
        {
            //坐标偏移
            double wVal = p.X - this.StartPoint.X;

            double hVal = p.Y - this.StartPoint.Y;

            //几何画图

            System.Windows.Media.StreamGeometry sg = new System.Windows.Media.StreamGeometry();
            using (System.Windows.Media.StreamGeometryContext sc = sg.Open())
            {
                // The top edge spans 30% of the drag width. The vertices run from the top-right
                // corner, to the drag point, to the bottom-left corner, and back to the start. For
                // example, start (0,0) and drag (100,50) give (30,0), (100,50), (0,50) and (0,0),
                // so the top is 30 wide and the bottom 100.
                sc.BeginFigure(
                    new Point(wVal * 0.3 + this.StartPoint.X, this.StartPoint.Y), IsFill, true);
                sc.LineTo(new Point(this.StartPoint.X + wVal, this.StartPoint.Y + hVal), true, true);
                sc.LineTo(new Point(this.StartPoint.X, hVal + this.StartPoint.Y), true, true);
                sc.LineTo(new Point(this.StartPoint.X, this.StartPoint.Y), true, true);
            }

            this.pg = null;

            if (this.IsFill)
            {
                // The union with an empty rectangle adds no area. It only converts the filled
                // stream geometry into the PathGeometry held in pg.
                this.pg = Geometry.Combine(sg, new RectangleGeometry(), System.Windows.Media.GeometryCombineMode.Union, null);

            }
            else //非填充
            {
                // In outline mode the edges are widened into a band as thick as the pen, with
                // round joins.
                this.pg = sg.GetWidenedPathGeometry(this.mypen);
            }

            //开始渲染
            using (System.Windows.Media.DrawingContext dc = this.dv.RenderOpen())
            {
                // pg is painted with the pen's brush and no pen, so both modes render as a solid
                // area. RenderOpen drops the earlier frame.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
        #endregion 方法
    }
}
