/*
 * Draws a line-drawing preview of a triangular pyramid fitted to the box from StartPoint to the
 * current point. Each AddPoint, including the one the constructor makes, rebuilds the five visible
 * edges as solid lines and the hidden back edge as a dashed line. Both sets are widened into
 * areas, merged, and filled with mypen's brush on a freshly opened dv.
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
    /// 三棱锥预览绘制类
    /// </summary>
    public class PreviewTriangularpyramid : PreviewDrawingVisual
    {
        #region 变量

        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 虚线条
        /// </summary>
        private readonly Pen dashPen;

        #endregion 变量
        #region 构造方法
        /// <summary>
        /// 三棱锥预览构造函数
        /// </summary>
        /// <param name="point">起始点</param>
        public PreviewTriangularpyramid(Point point) : base(point)
        {
            mypen = new System.Windows.Media.Pen() { EndLineCap = System.Windows.Media.PenLineCap.Round, StartLineCap = System.Windows.Media.PenLineCap.Round,  Thickness = WinBoardPara.GraphicalThickness, Brush = new System.Windows.Media.SolidColorBrush(WinBoardPara.GraphicalColor) };
            // This pen has no brush; it only shapes the dashed band. Its {2,2} pattern gives
            // dashes and gaps each twice the pen thickness.
            dashPen = new Pen() { EndLineCap = PenLineCap.Round, StartLineCap = PenLineCap.Round,  Thickness = WinBoardPara.GraphicalThickness, DashStyle = new DashStyle(new List<double> { 2d, 2d }, 0) };
            StartPoint = point;
            // PointList starts with the start point, and the first frame has zero size.
            AddPoint(point);
        }
        #endregion 构造方法
        #region 方法
        /// <summary>
        /// 添加坐标点
        /// </summary>
        /// <param name="p">当前坐标点</param>
        /// <param name="LastOne">是否为最后一个</param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }
        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="p">结束坐标点</param>
        private void Draw(Point p)
        {
            double wVal = p.X - StartPoint.X;

            double hVal = p.Y - StartPoint.Y;


            double bx = StartPoint.X;
            double by = StartPoint.Y;


            pg = null;

            double w = wVal;
            double h = hVal;
            //为了DalaUnit定义偏移量
            double DalaUnitLvl = 0;
            // DalaUnitLvl is 0, so the base vertices are A(0, 0.8h), B(0.7w, h) and C(w, 0.6h),
            // and the apex is D(0.5w, 0), all offset by (bx, by). For example, a 100 by 100 drag
            // from the origin gives A(0,80), B(70,100), C(100,60) and D(50,0).
            PathGeometry pg1 = new PathGeometry()
            {



                Figures = new PathFigureCollection
                {



                    new PathFigure
{
    // The solid edges are A-B, B-C, A-D, D-B and D-C.
    StartPoint=new Point(DalaUnitLvl + bx,h / 10 * 8 - DalaUnitLvl+by),
    IsClosed=false,
    Segments=new PathSegmentCollection{new LineSegment(new Point(w / 10 * 7 - DalaUnitLvl + bx,h - DalaUnitLvl + by),true) }

},
new PathFigure
{
    StartPoint=new Point(w / 10 * 7 - DalaUnitLvl + bx,h - DalaUnitLvl + by),
    IsClosed=false,
    Segments=new PathSegmentCollection{new LineSegment(new Point(w - DalaUnitLvl + bx,h / 10 * 6 - DalaUnitLvl + by),true) }

},


new PathFigure
{
    StartPoint=new Point(DalaUnitLvl + bx,h / 10 * 8 - DalaUnitLvl+by),
    IsClosed=false,
    Segments=new PathSegmentCollection{new LineSegment(new Point(w / 10 * 5 + bx,DalaUnitLvl+by),true) }

},


//直线2
new PathFigure
{
    StartPoint=new Point(w / 10 * 5 + bx,DalaUnitLvl+by),
    IsClosed=false,
    Segments=new PathSegmentCollection{new LineSegment(new Point(w / 10 * 7 - DalaUnitLvl + bx,h - DalaUnitLvl + by),true) }

},

//直线3
new PathFigure
{
    StartPoint=new Point(w / 10 * 5 + bx,DalaUnitLvl+by),
    IsClosed=false,
    Segments=new PathSegmentCollection{new LineSegment(new Point(w - DalaUnitLvl + bx,h / 10 * 6 - DalaUnitLvl + by),true) }

}



                }

            };



            // This holds only the back base edge C-A, which is drawn dashed as the hidden edge.
            PathGeometry pg2 = new PathGeometry()
            {



                Figures = new PathFigureCollection
                {



                new PathFigure
{
    StartPoint=new Point(w - DalaUnitLvl + bx,h / 10 * 6 - DalaUnitLvl + by),
    IsClosed=false,
    Segments=new PathSegmentCollection{new LineSegment(new Point(DalaUnitLvl + bx,h / 10 * 8 - DalaUnitLvl + by),true) }

}
                }

            };



            // The dashed pen turns C-A into separate dash pieces with the same thickness as the
            // solid edges.
            PathGeometry dashLineGeometry = pg2.GetWidenedPathGeometry(dashPen);

            // Merging both widened sets lets a single DrawGeometry paint the whole pyramid. pg
            // also keeps that merged area after the draw.
            this.pg = Geometry.Combine(pg1.GetWidenedPathGeometry(mypen), dashLineGeometry, GeometryCombineMode.Union, null);
            using (System.Windows.Media.DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
        #endregion 方法

    }
}
