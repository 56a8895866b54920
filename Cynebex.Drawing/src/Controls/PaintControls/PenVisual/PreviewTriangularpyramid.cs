/*
 * Draws a live wire-frame preview of a triangular pyramid inside the box spanned from StartPoint
 * to the current point. It has three base corners and an apex on the box's top edge. Five edges
 * are solid, and the base edge that joins the right corner back to the left corner is dashed. The
 * two sets are widened with their own pens and unioned into pg. pg is then filled into dv each
 * time AddPoint runs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 三棱锥
    /// </summary>
    public class PreviewTriangularpyramid : PreviewDrawingVisual
    {
        /// <summary>
        /// 虚象的 笔
        /// </summary>
        private readonly Pen dashPen;

        /// <summary>
        /// Fixed corner of the box; every vertex in Draw is offset by it.
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="point"></param>
        public PreviewTriangularpyramid(Point point) : base(point)
        {
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = Common.Utility.WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(Common.Utility.WinBoardPara.GraphicalColor)
            };
            // Only used to widen the dashed edge into dash shapes, so it carries no brush.
            dashPen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = Common.Utility.WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> { 2, 2 }, 0D)
            };//虚象的设置

            StartPoint = point;
            // AddPoint records the start point in PointList as well as drawing.
            AddPoint(point);
        }

        /// <summary>
        /// 添加坐标点
        /// </summary>
        /// <param name="p"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }

        private void Draw(Point p)
        {
            // Box width and height, negative when dragging left or up, which mirrors the pyramid.
            var xStep = p.X - StartPoint.X;
            var yStep = p.Y - StartPoint.Y;
            // Box origin added to every local coordinate below.
            var marginX = StartPoint.X;
            var marginY = StartPoint.Y;
            pg = null;

            // Zero, so the additions and subtractions of it leave the coordinates unchanged.
            const double marginOffset = 0;
            var aw = xStep ;
            var ah = yStep ;
            #region 边1

            // Local vertices: left base (0, 0.8ah), front base (0.7aw, ah), right base (aw, 0.6ah)
            // and apex (0.5aw, 0). For example, with StartPoint (10,20) and a 100×100 box these
            // are (10,100), (80,120), (110,80) and (60,20).
            var pg01 = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()//边1-1
                    {
                        // First figure: left base corner to front base corner.
                        StartPoint = new Point(marginOffset+marginX,(ah)/10*8-marginOffset + marginY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point((aw)/10*7-marginOffset+marginX, ah-marginOffset+marginY), true)
                        }
                    },
                    new PathFigure()//边2-2
                    {
                        StartPoint = new Point((aw)/10*7-marginOffset+marginX, ah-marginOffset+marginY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(aw-marginOffset+marginX, (ah)/10*6-marginOffset+marginY), true)
                        }
                    },
                    new PathFigure()//边1-1
                    {
                        StartPoint = new Point(marginOffset+marginX,(ah)/10*8-marginOffset + marginY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point((aw)/10*5+marginX,marginOffset+marginY), true)
                        }
                    },
                    new PathFigure()//边1-1
                    {
                        StartPoint = new Point((aw)/10*5+marginX,marginOffset+marginY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point((aw)/10*7-marginOffset+marginX, ah-marginOffset+marginY), true)
                        }
                    },
                    new PathFigure()//边2-2
                    {
                        StartPoint = new Point((aw)/10*5+marginX,marginOffset+marginY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(aw-marginOffset+marginX, (ah)/10*6-marginOffset+marginY), true)
                        }
                    },
                }
            };
            #endregion

            #region 边2
            // The single dashed edge runs from the right base corner back to the left base corner.
            var pg02 = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint = new Point(aw-marginOffset+marginX, (ah)/10*6-marginOffset+marginY),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(marginOffset+marginX,(ah)/10*8-marginOffset + marginY), true)
                        }
                    }
                }
            };
            #endregion

            // Each part is widened into an area first, so the union can be filled with one brush
            // and the dashes keep their gaps.
            pg = Geometry.Combine(pg01.GetWidenedPathGeometry(mypen), pg02.GetWidenedPathGeometry(dashPen), GeometryCombineMode.Union, null);

            //确认
            using (DrawingContext dc = dv.RenderOpen())
            {
                // RenderOpen discards the previous preview, so only the latest shape shows.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
