/*
 * Shows a live preview of a box drawn as a cube in oblique view, stretched between the press point
 * and the latest pointer position. Each AddPoint records the point and rebuilds the figure from
 * scratch. The visible edges are widened with the solid pen and the hidden edges with the dashed
 * pen. The two outlines are then unioned and filled into dv with the solid pen's brush. Width and
 * height are signed, so dragging left or up mirrors the cube instead of clamping it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewCube : PreviewDrawingVisual
    {
        /// <summary>
        /// Pen for the three hidden edges. Its {2,2} pattern is scaled by the thickness, so each
        /// dash and each gap is two thicknesses long. It has no brush because only its widened
        /// outline is used.
        /// </summary>
        private readonly Pen dashPen;

        /// <summary>
        /// Corner where the drag began; every coordinate below is an offset from it.
        /// </summary>
        public Point StartPoint;

        public PreviewCube(Point point) : base(point)
        {
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            dashPen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> { 2, 2 }, 0)
            };
            StartPoint = point;
            // Goes through AddPoint so the press point is both recorded and drawn as a zero-size
            // cube.
            AddPoint(point);
        }

        private void Draw(Point p)
        {
            // Signed extents: start (100,100) and pointer (200,300) give w 100 and h 200.
            var w = p.X - StartPoint.X;
            var h = p.Y - StartPoint.Y;
            var offsetX = StartPoint.X;
            var offsetY = StartPoint.Y;
            pg = null;

            var precisionW = w;
            var precisionH = h;
            // Zero, so every padding term below leaves the coordinates unchanged.
            var paddingThick = 0d;
            // Solid edges are placed at fractions of w and h. The front face spans x 0 to 0.7w and
            // y 0.3h to h, and the back face spans x 0.3w to w and y 0 to 0.7h. In the example the
            // front face covers x 100–170, y 160–300, and the back face covers x 130–200, y
            // 100–240.
            var originPG1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // Figures in order: the front face's left, bottom, right and top edges;
                        // the back face's right and top edges; then the top-left, top-right and
                        // bottom-right connectors between the two faces.
                        StartPoint = new Point(
                            paddingThick + offsetX,
                            precisionH/10*3+paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    paddingThick+offsetX,
                                    precisionH-paddingThick+offsetY),
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            paddingThick+offsetX,
                            precisionH-paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW/10*7-paddingThick+offsetX,
                                    precisionH-paddingThick+offsetY),
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW/10*7-paddingThick+offsetX,
                            precisionH-paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW/10*7-paddingThick+offsetX,
                                    precisionH/10*3+paddingThick+offsetY),
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW/10*7-paddingThick+offsetX,
                            precisionH/10*3+paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    paddingThick+offsetX,
                                    precisionH/10*3+paddingThick+offsetY),
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW-paddingThick+offsetX,
                            precisionH/10*7-paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW-paddingThick+offsetX,
                                    paddingThick+offsetY), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW-paddingThick+offsetX,
                            paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW/10*3+paddingThick+offsetX,
                                    paddingThick+offsetY), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            paddingThick+offsetX,
                            precisionH/10*3+paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW/10*3+paddingThick+offsetX,
                                    paddingThick+offsetY), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW/10*7-paddingThick+offsetX,
                            precisionH/10*3+paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW-paddingThick+offsetX,
                                    paddingThick+offsetY),
                                true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW/10*7-paddingThick+offsetX,
                            precisionH-paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW-paddingThick+offsetX,
                                    precisionH/10*7-paddingThick+offsetY),
                                true)
                        }
                    }
                }
            };

            // The dashed edges are those hidden behind the front face: the back face's left and
            // bottom edges, and the bottom-left connector from (0,h) to (0.3w,0.7h).
            var originPGdash = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // Back face's left edge, from (0.3w,0) down to (0.3w,0.7h); the next two
                        // figures end at that same lower corner.
                        StartPoint = new Point(
                            precisionW/10*3+paddingThick+offsetX,
                            paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW/10*3+paddingThick+offsetX,
                                    precisionH/10*7-paddingThick+offsetY)
                                , true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            precisionW/10*3+paddingThick+offsetX,
                            precisionH/10*7-paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW-paddingThick+offsetX,
                                    precisionH/10*7-paddingThick+offsetY)
                                , true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(
                            paddingThick+offsetX,
                            precisionH-paddingThick+offsetY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(
                                    precisionW/10*3+paddingThick+offsetX,
                                    precisionH/10*7-paddingThick+offsetY)
                                , true)
                        }
                    }
                }
            };

            // Each path is widened with its own pen before the union, so every dash becomes a
            // separate filled piece. Filling with mypen.Brush gives hidden and visible edges the
            // same colour.
            pg = Geometry.Combine(
                     originPG1.GetWidenedPathGeometry(mypen), originPGdash.GetWidenedPathGeometry(dashPen),
                     GeometryCombineMode.Union, null);
            // RenderOpen discards the previous preview held in dv.
            using (var dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            // Every pointer sample is stored, but only this latest one shapes the drawing.
            PointList.Add(p);
            Draw(p);
        }

     
    }
}
