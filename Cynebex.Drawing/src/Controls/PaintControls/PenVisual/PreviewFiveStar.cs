/*
 * Live preview of a five-pointed star dragged out from a start point. The constructor builds a
 * round-joined pen from the GraphicalThickness and GraphicalColor settings and draws once. Each
 * AddPoint appends the point and redraws the star inside the box spanned by StartPoint and that
 * point. The star goes into pg, either filled or as the outline widened by the pen, and is filled
 * into dv, replacing the previous frame.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 五角星
    /// </summary>
    public class PreviewFiveStar : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;
        public PreviewFiveStar(Point point, bool isFill)
            : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            this.StartPoint = point;
            // The first draw has w and h equal to 0, so every vertex collapses onto the start
            // point.
            this.Draw(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(this.PointList.Last());
        }

        private void Draw(Point p)
        {
            // w and h are negative when dragging up or left, which mirrors the star rather than
            // failing.
            double w = p.X - this.StartPoint.X;
            double h = p.Y - this.StartPoint.Y;
            // The ten vertices alternate between outer tips and inner corners, each at a fixed
            // fraction of the box. Example: StartPoint (0,0) and p (100,100) put the top tip at
            // (50,0), the side tips at y of about 38.2, and the bottom tips at about (80.9,100)
            // and (19.1,100).
            List<Point> pointsPath = new List<Point>()
            {
                new Point(){X=this.StartPoint.X+w*0.7,Y=this.StartPoint.Y+h*0.621114561800017},
                new Point(){X=this.StartPoint.X+w*0.809016994374948,Y=this.StartPoint.Y+h*1},
                new Point(){X=this.StartPoint.X+w*0.5,Y=this.StartPoint.Y+h*0.773900966300059},
                new Point(){X=this.StartPoint.X+w*0.190983005625053,Y=this.StartPoint.Y+h*1},
                new Point(){X=this.StartPoint.X+w*0.3,Y=this.StartPoint.Y+h*0.621114561800017},
                new Point(){X=this.StartPoint.X+w*0,Y=this.StartPoint.Y+h*0.381966011250105},
                new Point(){X=this.StartPoint.X+w*0.376393202250021,Y=this.StartPoint.Y+h*0.373900966300059},
                new Point(){X=this.StartPoint.X+w*0.5,Y=this.StartPoint.Y+h*0},
                new Point(){X=this.StartPoint.X+w*0.623606797749979,Y=this.StartPoint.Y+h*0.373900966300059},
                new Point(){X=this.StartPoint.X+w*1,Y=this.StartPoint.Y+h*0.381966011250105},
            };
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                // The figure is closed and is filled only when IsFill. Its edges are stroked
                // without smooth joins.
                ctx.BeginFigure(pointsPath[0], IsFill, true);
                for (int i = 1; i < pointsPath.Count; ++i)
                {
                    ctx.LineTo(pointsPath[i], true, false);
                }
            }
            this.pg = null;
            // An outline star becomes the pen's widened path, so filling it paints the stroke. A
            // filled star is unioned with an empty geometry only to turn it into a PathGeometry.
            if (!IsFill)
            {
                this.pg = geometry.GetWidenedPathGeometry(mypen);
            }
            else
            {
                this.pg = Geometry.Combine(geometry, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            using (DrawingContext dc = dv.RenderOpen())
            {
                // Both cases are drawn as a fill with no pen, because the outline is already an
                // area.
                dc.DrawGeometry(this.mypen.Brush, null, this.pg);
            }
        }
    }
}
