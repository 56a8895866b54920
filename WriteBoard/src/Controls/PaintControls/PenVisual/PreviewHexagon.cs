/*
 * Shows a live hexagon, as an outline or filled, while a shape is dragged out from a fixed start
 * point. Each AddPoint redraws it in the box between the start and the latest point, storing the
 * geometry in pg and replacing what dv shows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewHexagon : PreviewDrawingVisual
    {
        public System.Windows.Point StartPoint;
        public bool IsFill;

        #region ====预览六边形构造函数====

        public PreviewHexagon(System.Windows.Point point, bool isFill) : base(point)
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

        #endregion ====预览六边形构造函数====

        //鼠标移动变化，增加点
        public override void AddPoint(System.Windows.Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        //画六边形
        private void Draw(System.Windows.Point p)
        {
            // The vertices sit at the top and bottom midpoints and at a quarter and three quarters
            // down each side: dragging from (0,0) to (100,80) gives (100,60), (50,80), (0,60),
            // (0,20), (50,0) and (100,20).
            double width = p.X - StartPoint.X, height = p.Y - StartPoint.Y;
            List<System.Windows.Point> pointlist = new List<System.Windows.Point>();
            pointlist.Add(new System.Windows.Point(StartPoint.X + width, StartPoint.Y + height * 0.75));
            pointlist.Add(new System.Windows.Point(StartPoint.X + width * 0.5, StartPoint.Y + height));
            pointlist.Add(new System.Windows.Point(StartPoint.X, StartPoint.Y + height * 0.75));
            pointlist.Add(new System.Windows.Point(StartPoint.X, StartPoint.Y + height * 0.25));
            pointlist.Add(new System.Windows.Point(StartPoint.X + width * 0.5, StartPoint.Y));
            pointlist.Add(new System.Windows.Point(StartPoint.X + width, StartPoint.Y + height * 0.25));
            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext sgc = sg.Open())
            {
                // The figure is closed back to the first vertex and is filled only when IsFill is
                // set.
                sgc.BeginFigure(pointlist[0], IsFill, true);
                sgc.LineTo(pointlist[1], true, false);
                sgc.LineTo(pointlist[2], true, false);
                sgc.LineTo(pointlist[3], true, false);
                sgc.LineTo(pointlist[4], true, false);
                sgc.LineTo(pointlist[5], true, false);
            }
            // Outlines are widened by the pen into a ring; fills are unioned with an empty path to
            // get a PathGeometry. Either way the result is drawn with the pen brush and no pen.
            if (!IsFill)
            {
                pg = sg.GetWidenedPathGeometry(mypen);
            }
            else
            {
                pg = Geometry.Combine(sg, new PathGeometry(), GeometryCombineMode.Union, null);
            }

            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
