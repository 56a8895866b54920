/*
 * Previews an object eraser as a red dashed trail. Each move adds alternating dash and gap steps
 * along the path and collects every element the thin movement line touches into EraserBEList,
 * which is never cleared. The dash phase and any leftover distance carry over from one move to the
 * next, so the pattern stays continuous.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewObjEraser : PreviewDrawingVisual
    {
        /// <summary>
        /// Inkcanvas对象
        /// </summary>
        private RalnebexInkCanvas InkCanvas { get; set; }

        /// <summary>
        /// 被橡皮擦過的元素
        /// </summary>
        public List<BaseElement> EraserBEList = new List<BaseElement>();

        private bool LastIsDash;

        private Point LastPoint = new Point();

        public PreviewObjEraser(Point point, RalnebexInkCanvas inkCanvas)
            : base(point)
        {
            this.InkCanvas = inkCanvas;
            // The 2px pen serves both for drawing the dashes and for widening the hit-test line.
            mypen = new Pen(Brushes.Red, 2d) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };
            using (var dc = dv.RenderOpen())
            {
                dc.DrawEllipse(mypen.Brush, null, point, 2, 2);
            }
            LastIsDash = false;
            LastPoint = point;
            // A zero-length first move gives n = 0, so the undefined direction from dividing by
            // zero length is never used.
            this.AddPoint(point, false);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            double w = this.mypen.Thickness / 2;
            double x2 = p.X - LastPoint.X;
            double y2 = p.Y - LastPoint.Y;
            double lenth = Math.Sqrt(x2 * x2 + y2 * y2);
            // Each dash or gap is four half-thicknesses long, 4px with this pen.
            double lw = w * 4;
            double n = lenth / lw;
            x2 /= lenth;
            y2 /= lenth;
            Point np = LastPoint;
            if (n > 0)
            {
                var pg = new PathGeometry();
                PathFigureCollection pfc = new PathFigureCollection();
                // Only whole steps are taken. For example, a move from (0,0) to (10,0) gives n =
                // 2.5: a dash to (4,0), a gap to (8,0), and 2px carried into the next move.
                for (int i = 1; i <= n; i++)
                {
                    Point pp = new Point(np.X + x2 * lw, np.Y + y2 * lw);
                    // LastIsDash flips on every step and persists across calls, so dashes and gaps
                    // alternate over the whole trail.
                    if (!LastIsDash)
                    {
                        LastIsDash = true;
                        pfc.Add(new PathFigure
                        {
                            StartPoint=np, IsClosed=false,Segments=new PathSegmentCollection(){new LineSegment(pp,true)}
                        });
                    }
                    else{LastIsDash = false;}
                    np.X = pp.X;
                    np.Y = pp.Y;
                    this.PointList.Add(np);
                }
                // With no dash drawn, only the gap is consumed; the hit test still runs for this
                // move.
                if (pfc.Count > 0)
                {
                    pg.Figures = pfc;
                    var dv = new DrawingVisual();
                    using (var dc = dv.RenderOpen())
                    {
                        dc.DrawGeometry(null, this.mypen, pg);
                    }
                    Children.Add(dv);
                }
            }

            // 转换为hittest要求的坐标,并求那部分为擦除所需
            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext sgc = sg.Open())
            {
                // The hit line runs to p itself, not to the last whole step, and is shifted by the
                // WriteBoard's Left and Top into element coordinates.
                sgc.BeginFigure(new Point(LastPoint.X - InkCanvas.WriteBoard.Left, LastPoint.Y - InkCanvas.WriteBoard.Top), false, false);
                sgc.LineTo(new Point(p.X - InkCanvas.WriteBoard.Left, p.Y - InkCanvas.WriteBoard.Top), true, true);
            }
            PathGeometry pgt = sg.GetWidenedPathGeometry(this.mypen);//整条需要擦的路线

            //开始擦除
            foreach (var element in InkCanvas.WriteBoard.InkElement.Children)
            {
                if (element.GetType().BaseType == typeof(BaseElement))
                {
                    var be = (BaseElement)element;
                    if (!EraserBEList.Contains(be))
                    {
                        if (be.HitTest(pgt))
                        {
                            this.EraserBEList.Add(be);
                        }
                    }
                }
            }

            // Setting LastPoint to the last whole step, not to p, carries the unused remainder
            // into the next move.
            LastPoint = np;
        }
    }
}
