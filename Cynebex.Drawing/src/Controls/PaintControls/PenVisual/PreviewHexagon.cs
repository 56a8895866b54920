/*
 * Live preview of a hexagon that fills the box dragged from StartPoint. The constructor sets a
 * round-joined pen from the GraphicalThickness and GraphicalColor settings and draws once. Each
 * AddPoint appends the point and redraws using the box spanned by StartPoint and the newest point.
 * The shape goes into pg, filled or widened into an outline, and is rendered as a fill into dv.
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
    /// 六边形
    /// </summary>
    public class PreviewHexagon : PreviewDrawingVisual
    {
        public Point StartPoint;
        public bool IsFill;

        public PreviewHexagon(Point point, bool isFill)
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
            this.Draw(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            this.PointList.Add(p);
            this.Draw(this.PointList.Last());
        }

        private void Draw(Point p)
        {
            double w = p.X - this.StartPoint.X;
            double h = p.Y - this.StartPoint.Y;
            // The side edges span 25% to 75% of the height, and the top and bottom vertices sit at
            // the horizontal middle. Example: StartPoint (0,0) and p (100,80) give (100,60),
            // (50,80), (0,60), (0,20), (50,0) and (100,20).
            List<Point> pointsPath = new List<Point>();

            pointsPath.Add(new Point(StartPoint.X + w, StartPoint.Y + h * 0.75));
            pointsPath.Add(new Point(StartPoint.X + w * 0.5, StartPoint.Y + h));
            pointsPath.Add(new Point(StartPoint.X + w * 0, StartPoint.Y + h * 0.75));

            pointsPath.Add(new Point(StartPoint.X + w * 0, StartPoint.Y + h * 0.25));
            pointsPath.Add(new Point(StartPoint.X + w * 0.5, StartPoint.Y + h * 0));
            pointsPath.Add(new Point(StartPoint.X + w, StartPoint.Y + h * 0.25));


            StreamGeometry geometry = new StreamGeometry();

            using (StreamGeometryContext ctx = geometry.Open())
            {
                // The closed flag draws the last edge back to the first vertex, so five LineTo
                // calls complete all six sides.
                ctx.BeginFigure(pointsPath[0], IsFill, true);
                ctx.LineTo(pointsPath[1], true, false);
                ctx.LineTo(pointsPath[2], true, false);
                ctx.LineTo(pointsPath[3], true, false);
                ctx.LineTo(pointsPath[4], true, false);
                ctx.LineTo(pointsPath[5], true, false);
            }
            // An outline becomes the pen's widened path. A filled hexagon is unioned with an empty
            // geometry only to turn it into a PathGeometry.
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
                // Both cases are filled with no pen, since the outline is already an area.
                dc.DrawGeometry(this.mypen.Brush, null, this.pg);
            }
        }
    }
}
