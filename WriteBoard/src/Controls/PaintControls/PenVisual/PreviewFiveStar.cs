/*
 * Shows a live five-pointed star while a shape is dragged out. The start point stays fixed, and
 * each AddPoint redraws the star inside the box from that point to the latest one, replacing what
 * dv shows. The last outline is kept in pg. The pen's thickness and color are read from
 * WinBoardPara once, when the preview is created.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewFiveStar : PreviewDrawingVisual
    {
        public System.Windows.Point StartPoint;
        public bool IsFill;

        #region ====预览五角星构造函数====

        public PreviewFiveStar(System.Windows.Point point, bool isFill) : base(point)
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

        #endregion ====预览五角星构造函数====

        //鼠标移动变化，增加点
        public override void AddPoint(System.Windows.Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        //画五角星
        private void Draw(System.Windows.Point p)
        {
            // Width and height keep their sign, so dragging up or left mirrors the star about the
            // start point.
            double width = p.X - StartPoint.X, height = p.Y - StartPoint.Y;
            // The ten points alternate between inner corners and tips, placed as fractions of the
            // box; dragging from (0,0) to (100,100) puts the top tip at (50,0) and the left tip at
            // (0,38.2).
            List<System.Windows.Point> pointlist = new List<System.Windows.Point>
            {
                new System.Windows.Point {X = StartPoint.X + width * 0.700, Y = StartPoint.Y + height * 0.621114561800017},
                new System.Windows.Point {X = StartPoint.X + width * 0.809016994374948, Y = StartPoint.Y + height},
                new System.Windows.Point {X = StartPoint.X + width * 0.5, Y = StartPoint.Y + height * 0.773900966300059},
                new System.Windows.Point {X = StartPoint.X + width * 0.190983005625053, Y = StartPoint.Y + height},
                new System.Windows.Point {X = StartPoint.X + width * 0.3, Y = StartPoint.Y + height * 0.621114561800017},
                new System.Windows.Point {X = StartPoint.X, Y = StartPoint.Y + height * 0.381966011250105},
                new System.Windows.Point {X = StartPoint.X + width * 0.376393202250021, Y = StartPoint.Y + height * 0.373900966300059},
                new System.Windows.Point {X = StartPoint.X + width * 0.5, Y = StartPoint.Y},
                new System.Windows.Point {X = StartPoint.X + width * 0.623606797749979, Y = StartPoint.Y + height * 0.373900966300059},
                new System.Windows.Point {X = StartPoint.X + width, Y = StartPoint.Y + height * 0.381966011250105}
            };
            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext sgc = sg.Open())
            {
                // The figure is closed and is filled only when IsFill is set; its segments are
                // stroked without smooth joins.
                sgc.BeginFigure(pointlist[0], IsFill, true);
                for (int i = 1; i < pointlist.Count; i++)
                {
                    sgc.LineTo(pointlist[i], true, false);
                }
            }
            pg = null;
            // Both branches are later filled with the pen brush and no pen: the outline case
            // widens the edge by the pen into a ring, and the filled case unions with an empty
            // path to get a PathGeometry of the star.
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
            // Debug.Print runs only in debug builds.
            Debug.Print(pg.Bounds.ToString());
        }
    }
}
