using System;
using System.Windows;
using System.Windows.Media;

using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// Live preview of the looping stroke; each AddPoint call adds a separate DrawingVisual child
    /// holding only the new loops.
    /// </summary>
    public class PreviewWare : PreviewDrawingVisual
    {
        private Point lastP;
        private Point LastPoint;

        public PreviewWare(Point p) : base(p)
        {
            mypen = new Pen
            {
                Brush = new SolidColorBrush(WinBoardPara.PenWareColor),
                Thickness = WinBoardPara.PenWareThickness,
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round,
            };
            lastP = p;
            LastPoint = p;
        }

        /// <summary>
        /// Looping segments fill the stretch from lastP to p in steps of a; any remainder shorter
        /// than a stays for the next call.
        /// </summary>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            //弧度制
            double theta = Math.Atan2(lastP.Y - p.Y, lastP.X - p.X);
            double dx, dy;

            // This is half the pen thickness, so a = 5 × thickness and b = 2.5 × thickness; a
            // thickness of 2 gives a 10-unit step.
            double penWidth = mypen.Thickness / 2;
            dx = p.X - lastP.X;
            dy = p.Y - lastP.Y;
            double tmpTmp = dx * dx + dy * dy;
            double a = penWidth * 10;
            double b = penWidth * 5;

            double sinTheta = Math.Sin(theta);
            double cosTheta = Math.Cos(theta);

            //横线数
            double count = Math.Sqrt(tmpTmp) / a;
            // A repeated point gives zero distance and returns without drawing.
            if (count <= 0) return;

            PathGeometry lineGeometry = new PathGeometry();
            PathSegmentCollection pathCollection = new PathSegmentCollection();

            // The loop runs floor(count) times; a distance of 25 with a = 10 gives two loops, and
            // a distance under a gives none.
            for (int i = 1; i <= count; i++)
            {
                #region formula explain
                // d2 = (x1, y1)
                // d1 = (x0, y0) = q
                // t1 = (0, -width / 2d)
                // t2 = (0, width / 2d)
                // sin0, cos0 = sin(theta), cos(theta)

                // d2 = d1 + t1 * cos0 + t2 * sin0
                // {
                //      y1 = y0 + t1.y * cos0 + t2.y * sin0;
                //      x1 = x0 + t1.x * cos0 + t2.x * sin0;
                //      = x0 + 0 * cos0 + t2.x * sin0
                //      - >
                //          y1 = y0 + t1.y * cos0 + t2.y * sin0;
                //          x1 = x0 + t2.x * sin0
                // }

                // t1 = (0 * 5d, -width / 2d * 5d) = (0 * a, -width / 2d * a)
                // t2 = (0 * 5d, width / 2d * 5d) = (0, width / 2d * a)

                // c1 = (x1, y1)
                // c2 = (x2, y2)

                // c1 = d1 + t1 * cos0 + t2 * sin0
                // c2 = d1 + t1 * cos0 - t2 * sin0
                //    = d2 * 2
                // {
                //      x2 = x1 * 2 - x0 - t2.x * sin0;
                //      y2 = y1 * 2 - y0 - t1.y * cos0;
                // }
                #endregion

                Point d2 = new Point(lastP.X - a * Math.Cos(theta), lastP.Y - a * Math.Sin(theta)); //第二个点
                Point c1 = new Point(d2.X + b * cosTheta - b * sinTheta, d2.Y + b * sinTheta + b * cosTheta);
                Point c2 = new Point(d2.X + b * cosTheta + b * sinTheta, d2.Y - b * cosTheta + b * sinTheta);

                pathCollection.Add(new BezierSegment(c1, c2, d2, true));
                // c1的第一个点控制点、c2第二个控制点、d2终点


                lastP.X = d2.X;
                lastP.Y = d2.Y;

                // PointList gains the loop end points, not the raw input points.
                PointList.Add(lastP);
            }
            if (pathCollection.Count == 0)
                return;
            lineGeometry.Figures = new PathFigureCollection
            {
                new PathFigure
                {
                    // LastPoint is where the previous batch ended, so the new batch starts there
                    // and joins it.
                    StartPoint = LastPoint,//起点
                    IsClosed = false,
                    Segments = pathCollection
                }
            };

            var dv = new DrawingVisual();
            using (DrawingContext cc = dv.RenderOpen())
            {
                cc.DrawGeometry(null, mypen, lineGeometry);
            }
            Children.Add(dv);
            LastPoint = lastP;
        }
    }
}
