/*
 * Draws the live preview of a right triangle while the pointer drags away from a fixed start
 * corner. The constructor takes the pen colour and thickness from WinBoardPara, stores the fill
 * mode, and draws once at the start point. Each later AddPoint redraws the whole shape from
 * StartPoint to the newest point and replaces the visual's earlier frame, so only the latest drag
 * position is ever shown.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 直角三角形预览绘制类
    /// </summary>
    public class PreviewRightAngleTriangle : PreviewDrawingVisual
    {
        #region 变量
        /// <summary>
        /// 鼠标按下的起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        #endregion 变量
        #region 构造方法
        /// <summary>
        /// 直角三角形预览构造方法
        /// </summary>
        /// <param name="point">起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewRightAngleTriangle(Point point,bool isFill ) : base(point)
        {
            
            // Round caps and joins shape the widened outline in outline mode. The brush is also
            // the one that fills pg in both modes.
            mypen = new System.Windows.Media.Pen() { EndLineCap = System.Windows.Media.PenLineCap.Round, StartLineCap = System.Windows.Media.PenLineCap.Round, LineJoin = PenLineJoin.Round,Thickness = WinBoardPara.GraphicalThickness, Brush = new System.Windows.Media.SolidColorBrush(WinBoardPara.GraphicalColor) };
            this.IsFill = isFill;
            StartPoint = point;
            // At this point StartPoint and p are the same, so the first frame is a zero-size
            // triangle.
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
            // The shape depends only on StartPoint and this newest point. The points stored
            // earlier are kept but do not affect the drawing.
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
            
           
            //几何画图

            System.Windows.Media.StreamGeometry sg = new System.Windows.Media.StreamGeometry();
            using (System.Windows.Media.StreamGeometryContext sc = sg.Open())
            {
                // The vertices are StartPoint, the drag point and (StartPoint.X, p.Y), which puts
                // the right angle directly under or over the start point. For example, start
                // (10,10) and drag (110,60) give (10,10), (110,60) and (10,60). The figure is
                // closed, so the third side back to the start is implied.
                sc.BeginFigure(
                    new Point(StartPoint.X, StartPoint.Y), IsFill, true);
                sc.LineTo(new Point(StartPoint.X + wVal, StartPoint.Y + hVal), true, false);
                sc.LineTo(new Point(StartPoint.X, StartPoint.Y + hVal), true, false);
            }

            pg = null;

            if (IsFill)
            {
                // The union with an empty geometry adds no area. It only turns the filled stream
                // geometry into a PathGeometry that can be stored in pg.
                pg = Geometry.Combine(sg, new PathGeometry(), System.Windows.Media.GeometryCombineMode.Union, null);

            }
            else //非填充
            {
                // In outline mode the stroke itself becomes an area as wide as the pen, which is
                // then filled just like the solid case.
                pg = sg.GetWidenedPathGeometry(mypen);
            }



            using (System.Windows.Media.DrawingContext dc = dv.RenderOpen())
            {
                // No pen is passed, so pg is painted only with the pen's brush. RenderOpen
                // replaces whatever the visual held before.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }


        }

        #endregion 方法
    }
}
