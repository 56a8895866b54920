/*
 * Shows a live preview of an upright cylinder stretched between the press point and the latest
 * pointer position. Each AddPoint records the point and rebuilds the shape from scratch. The top
 * ellipse, the front half of the bottom ellipse and both sides are widened with the solid pen. The
 * back half of the bottom ellipse is widened with the dashed pen, and the union is filled into dv.
 * Width and height are signed, so dragging left or up mirrors the shape.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewCylinder : PreviewDrawingVisual
    {
        /// <summary>
        /// Pen for the hidden half of the bottom ellipse; each dash and each gap is two thicknesses
        /// long.
        /// </summary>
        private readonly Pen dashPen;

        public Point StartPoint;

        public PreviewCylinder(Point point) : base(point)
        {
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),
                Thickness = WinBoardPara.GraphicalThickness
            };

            dashPen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle =
                    new DashStyle(new List<double> {2, 2}, 0)
            };
            StartPoint = point;
            // Records the press point and draws a zero-size cylinder there.
            AddPoint(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }


        private void Draw(Point p)
        {
            // Signed extents, so the shape follows the drag direction.
            var w = p.X - StartPoint.X;
            var h = p.Y - StartPoint.Y;

            double endPointX = p.X, endPointY = p.Y;
            var offsetX = StartPoint.X;
            var offsetY = StartPoint.Y;
            pg = null;
            var precisionW = w;
            var precisionH = h;
            var paddingThick = 0;
            var slope = Math.Abs((precisionW - paddingThick * 2) * 4 / (precisionH - paddingThick * 2));
            // Equals |h|/100. The top ellipse sits at that y offset and the bottom ellipse at h
            // minus it; for h 160 these are 1.6 and 158.4.
            var topDisplacement = Math.Abs(precisionH / 4 / 25);

            // Solid figures: two arcs between (w,t) and (0,t) with opposite sweeps close the top
            // ellipse, one arc on the bottom line draws its visible half, and two lines at x 0 and
            // x w form the sides.
            var originPG1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The requested radii, 4% of |w| and 1% of |h|, are too small to reach
                        // endpoints |w| apart, so WPF enlarges them in proportion until they fit.
                        // For w 200 and h 160, radii 8 and 1.6 scale by 12.5 to 100 and 20, which
                        // makes each arc a half-ellipse |w| wide.
                        StartPoint = new Point(
                            precisionW-paddingThick + offsetX,
                            topDisplacement + offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(
                                    paddingThick + offsetX,
                                    topDisplacement + offsetY),
                                new Size(
                                    Math.Abs(precisionW / 100.0 * 4),
                                    Math.Abs(precisionH / 100.0)),
                                0.0,
                                true,
                                (h * w < 0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW-paddingThick + offsetX,
                            topDisplacement + offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(
                                    paddingThick + offsetX,
                                    topDisplacement + offsetY),
                                new Size(
                                    Math.Abs(precisionW / 100.0 * 4),
                                    Math.Abs(precisionH / 100.0)),
                                0.0,
                                true,
                                (h * w > 0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW-paddingThick  + offsetX,
                            precisionH-topDisplacement  + offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(
                                    paddingThick  + offsetX,
                                    precisionH-topDisplacement + offsetY),
                                new Size(
                                    Math.Abs(precisionW / 100.0 * 4),
                                    Math.Abs(precisionH / 100.0)),
                                0.0,
                                true,
                                (h * w > 0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            paddingThick+ offsetX,
                            topDisplacement + offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    paddingThick + offsetX,
                                    precisionH-topDisplacement + offsetY), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW-paddingThick  + offsetX,
                            topDisplacement + offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW-paddingThick  + offsetX,
                                    precisionH-topDisplacement + offsetY), true)
                        }
                    }
                }
            };

            var originPGdash = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The sweep flips with the sign of h*w so a mirrored drag keeps each half
                        // on the same side of the body. With w and h both positive, the solid
                        // bottom arc runs clockwise from right to left and bulges downward, while
                        // this dashed arc bulges upward.
                        StartPoint = new Point(
                            precisionW-paddingThick  + offsetX,
                            precisionH-topDisplacement + offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(
                                    paddingThick  + offsetX,
                                    precisionH-topDisplacement + offsetY),
                                new Size(
                                    Math.Abs(precisionW / 100.0*4),
                                    Math.Abs(precisionH / 100.0)),
                                0.0,
                                true,
                                (h * w < 0) ? SweepDirection.Clockwise : SweepDirection.Counterclockwise,
                                true)
                        }
                    }
                }
            };

            // Each path is widened with its own pen, and the union is filled with mypen.Brush, so
            // dashed and solid parts share one colour.
            var PG1 = originPG1.GetWidenedPathGeometry(mypen);
            var PG2 = originPGdash.GetWidenedPathGeometry(dashPen);
            pg = Geometry.Combine(
                PG1, PG2,
                GeometryCombineMode.Union, null);


            // RenderOpen replaces the previous preview held in dv.
            using (var dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
