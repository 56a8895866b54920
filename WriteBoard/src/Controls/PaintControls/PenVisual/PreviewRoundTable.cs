/*
 * Draws a preview of a round table in perspective, fitted to the box dragged from StartPoint to
 * the current point. Each AddPoint, including the one the constructor makes, rebuilds every figure
 * from those two points. The solid parts are widened with mypen and the hidden half of the lower
 * ellipse with dashPen. The two outlines are then merged into one geometry, and that geometry is
 * filled with mypen's brush.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 圆桌预览绘制类
    /// </summary>
    public class PreviewRoundTable : PreviewDrawingVisual
    {
        #region 变量
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;


        /// <summary>
        /// This pen has no brush. It is used only to widen the hidden arc into a dashed area; the
        /// colour comes from mypen at draw time.
        /// </summary>
        private readonly Pen dashPen;

        #endregion 变量
        #region 构造方法
        /// <summary>
        /// 圆桌预览构造方法
        /// </summary>
        /// <param name="point">坐标点</param>
        public PreviewRoundTable(Point point) : base(point)
        {
            mypen = new Pen() { EndLineCap = PenLineCap.Round, StartLineCap = PenLineCap.Round, LineJoin = PenLineJoin.Round, Brush = new SolidColorBrush(WinBoardPara.GraphicalColor), Thickness = WinBoardPara.GraphicalThickness };
            // In WPF, dash and gap lengths are multiples of the pen thickness. With a thickness of
            // 3, for example, {2,2} gives 6-unit dashes and 6-unit gaps.
            dashPen = new Pen() { EndLineCap = PenLineCap.Round, StartLineCap = PenLineCap.Round, LineJoin  = PenLineJoin.Round, Thickness = WinBoardPara.GraphicalThickness, DashStyle = new DashStyle(new List<double> { 2d, 2d }, 0) };
            StartPoint = point;
            AddPoint(point);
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
            Draw(p);
        }
        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="p">末端点</param>
        private void Draw(Point p)
        {
            // w and h may be negative when the drag goes left or up. All points below are offsets
            // from (bx, by), so the figure mirrors with the drag.
            double wVal = p.X - StartPoint.X;

            double hVal = p.Y - StartPoint.Y;


            double bx = StartPoint.X;
            double by = StartPoint.Y;


            pg = null;
            
            double w = wVal;
            double h = hVal;
            //为了pptWidthLvl定义偏移量
            double pptWidthLvl = 0;
            // pptWidthLvl is held at 0, so every pptWidthLvl term below drops out. arcHeight then
            // equals 4w/h; for example, w=200 and h=100 give 8. When w or h is 0, as on the
            // constructor's first call, this division and those below yield NaN or infinite
            // values.
            double arcHeight = (w - pptWidthLvl * 2) * 4 / (h - pptWidthLvl * 2);//根据桌沿高度计算出渐变的宽高比
            // This works out to h/8. With w=200 and h=100, 200/(8*2) gives 12.5, which puts the
            // lower ellipse at y = h - 12.5 = 87.5.
            double arcHeightLvl = (w - pptWidthLvl * 2) / (arcHeight * 2) + pptWidthLvl;//背面下方弧形的y坐标
            // This works out to 3h/40. With w=200 and h=100, 600/80 gives 7.5, which is the y of
            // the upper ellipse.
            double arcHeightLvlTwoThirds = (w - pptWidthLvl * 2) * 3 / (arcHeight * 10) + pptWidthLvl;//背面桌沿上方的弧形的y坐标


            //正面分开画出两个弧
            PathGeometry pg1 = new PathGeometry()
            {
                //绘制桌子正面
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The first two figures are arcs between the same endpoints, (0.8w, 3h/40)
                        // and (0.2w, 3h/40), with opposite sweeps, so together they close the
                        // upper ellipse. The next figure is the solid half of the lower ellipse,
                        // running from (w, 7h/8) to (0, 7h/8). The last two are straight sides
                        // from the ends of the upper ellipse down to the ends of the lower one.
                        StartPoint = new Point(w / 10 * 8 - pptWidthLvl + bx, arcHeightLvlTwoThirds + by),
                        IsClosed = false,
                        Segments = new PathSegmentCollection{new ArcSegment(new Point(w / 10 * 2 + pptWidthLvl + bx, arcHeightLvlTwoThirds + by),new System.Windows.Size(System.Math.Abs(w/100*4), System.Math.Abs(h/100)),0,true, h*w< 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,true) }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 8 - pptWidthLvl + bx, arcHeightLvlTwoThirds + by),
                        IsClosed = false,
                        Segments = new PathSegmentCollection{new ArcSegment(new Point(w / 10 * 2 + pptWidthLvl + bx, arcHeightLvlTwoThirds + by),new System.Windows.Size(System.Math.Abs(w/100*4), System.Math.Abs(h/100)),0,true,h*w> 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,true) }
                    },


                     //绘制桌子背面
                    new PathFigure
                    {
                        StartPoint = new Point(w - pptWidthLvl + bx, h - arcHeightLvl + by),
                        IsClosed = false,
                        Segments = new PathSegmentCollection{new ArcSegment(new Point(pptWidthLvl + bx, h - arcHeightLvl + by),new System.Windows.Size(System.Math.Abs(w/100*4), System.Math.Abs(h/100)),0,true, h*w> 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,true) }
                    },


                     new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 2 + pptWidthLvl+bx, arcHeightLvlTwoThirds+by),
                        IsClosed = false,
                        Segments = new PathSegmentCollection{new LineSegment(new Point(pptWidthLvl+bx, h-arcHeightLvl+by),true) }

                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 8 - pptWidthLvl+bx, arcHeightLvlTwoThirds+by),
                        IsClosed = false,
                        Segments = new PathSegmentCollection{new LineSegment(new Point(w - pptWidthLvl+bx, h-arcHeightLvl+by),true) }

                    }
                }
            };

            // This holds the other half of the lower ellipse. Its sweep test is the reverse of the
            // solid lower arc's, so the two halves never overlap. Both tests depend on the sign of
            // w*h, so a drag that mirrors one axis swaps which way each arc turns.
            PathGeometry pg2 = new PathGeometry()
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new Point(w - pptWidthLvl+bx, h-arcHeightLvl+by),
                        IsClosed = false,
                        Segments = new PathSegmentCollection{new ArcSegment(new Point(pptWidthLvl+bx, h-arcHeightLvl+by),new System.Windows.Size(System.Math.Abs(w/100*4), System.Math.Abs(h/100)),0,true,h*w< 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,true) }
                    }
                }
            };
            // Widening with the dashed pen turns the hidden half into a dashed band of the same
            // thickness as the solid lines.
            PathGeometry dashLineGeometry = pg2.GetWidenedPathGeometry(dashPen);

            // The union yields a single geometry, so the whole table fills with mypen's brush in
            // one call.
            this.pg = Geometry.Combine(pg1.GetWidenedPathGeometry(mypen), dashLineGeometry, GeometryCombineMode.Union, null);


            // RenderOpen clears the previous frame. Close must run for the new content to take
            // effect.
            System.Windows.Media.DrawingContext dc = dv.RenderOpen();

            dc.DrawGeometry(mypen.Brush, null, this.pg);
            dc.Close();
        }
        #endregion 方法
    }
}
