/*
 * Draws the live preview of an isosceles triangle inside the box dragged from StartPoint to the
 * current point. The constructor reads the pen settings from WinBoardPara, stores the fill mode
 * and draws once at the start point. Each AddPoint appends the point and rebuilds the triangle
 * from StartPoint and that point, replacing the previous frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 三角形预览绘制类
    /// </summary>
    public class PreviewTriangle : PreviewDrawingVisual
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
        /// 三角形预览构造方法
        /// </summary>
        /// <param name="point">鼠标起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewTriangle(Point point, bool isFill ) : base(point)
        {
            // Unlike the other shape previews, this pen sets no LineJoin, so corners of the
            // outline use the pen's default join.
            mypen = new System.Windows.Media.Pen() { EndLineCap = System.Windows.Media.PenLineCap.Round, StartLineCap = System.Windows.Media.PenLineCap.Round,  Thickness = WinBoardPara.GraphicalThickness, Brush = new System.Windows.Media.SolidColorBrush(WinBoardPara.GraphicalColor) };
            IsFill = isFill;
            StartPoint = point;
            Draw(point);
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
            PointList.Add(p);
            // The stored history does not affect the drawing; the triangle uses only this latest
            // point.
            Draw(PointList.Last());
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="p">末端点</param>
        private void Draw(Point p)
        {
            //坐标偏移
            double wVal = p.X - StartPoint.X;

            double hVal = p.Y - StartPoint.Y;

            //基准变化
            PenThickness = WriteBoard.Common.Utility.WinBoardPara.GraphicalThickness;


            // The base field PenThickness is refreshed from the shared setting on every redraw,
            // just before the geometry is rebuilt.
            System.Windows.Media.StreamGeometry sg = new System.Windows.Media.StreamGeometry();
            using (System.Windows.Media.StreamGeometryContext sc = sg.Open())
            {
                // The vertices are the drag point, the apex centred on the top edge, and the
                // bottom-left corner. For example, start (0,0) and drag (100,80) give (100,80),
                // (50,0) and (0,80). The closed figure supplies the base edge.
                sc.BeginFigure(
                   new Point(StartPoint.X + wVal  , StartPoint.Y + hVal), IsFill, true);
                sc.LineTo(new Point(StartPoint.X + wVal / 2  , StartPoint.Y), true, true);
                sc.LineTo(new Point(StartPoint.X, StartPoint.Y + hVal), true, true);
            }

            pg = null;

            // In outline mode, widening turns the edges into an area as wide as the pen. Filled
            // mode unions with an empty rectangle, which only converts the stream geometry into a
            // PathGeometry.
            if (!IsFill)
            {
                pg = sg.GetWidenedPathGeometry(mypen);
            }
            else pg = Geometry.Combine(sg, new RectangleGeometry(), System.Windows.Media.GeometryCombineMode.Union, null);

     

            //开始渲染
            using (System.Windows.Media.DrawingContext dc = dv.RenderOpen())
            {
                // The geometry is filled with the brush alone, so both modes render as a solid
                // area.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }


        }



        /// <summary>
        /// 获取结果点(未使用)
        /// </summary>
        /// <param name="w">长</param>
        /// <param name="h">宽</param>
        /// <param name="left">左</param>
        /// <param name="top">上</param>
        /// <returns>结果点集合</returns>
        private List<Point> GetPoints(double w, double h, double left, double top)
        {
            List<Point> result = new List<Point>();

            return result;
        }
        #endregion 方法
    }
}
