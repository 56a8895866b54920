/*
 * Draws a live wire-frame preview of a frustum inside the box spanned from StartPoint to the
 * current point. A top ellipse is built from two opposite half arcs. A solid front arc and a
 * dashed back arc form the bottom, and two slanted lines join the top's 20% and 80% points to the
 * bottom's ends. The solid and dashed parts are widened with their own pens and unioned into pg,
 * which is filled into dv on every AddPoint.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 圆台
    /// </summary>
    public class PreviewRoundTable : PreviewDrawingVisual
    {
        #region 无解释信息的说明

        /// <summary>
        /// Used only for widening the hidden back arc into dash shapes, so it needs no brush; the
        /// fill comes from mypen.Brush.
        /// </summary>
        private readonly Pen dashPen;
        /// <summary>
        /// Fixed corner of the bounding box; every coordinate in Draw is offset by it.
        /// </summary>
        public Point StartPoint;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="point"></param>
        public PreviewRoundTable(Point point) : base(point)
        {
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Brush = new SolidColorBrush(Common.Utility.WinBoardPara.GraphicalColor),
                Thickness = Common.Utility.WinBoardPara.GraphicalThickness
            };
            dashPen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = Common.Utility.WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> { 2, 2 }, 0D)
            };//虚象的设置

            StartPoint = point;
            // Going through AddPoint rather than Draw also records the start point in PointList.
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
            // Box width and height; either can be negative when dragging left or up.
            var xStep = p.X - StartPoint.X;
            var yStep = p.Y - StartPoint.Y;
            var marginX = StartPoint.X;
            var marginY = StartPoint.Y;
            pg = null;

            #region 绘制大椭圆
            // Kept at zero, so every term that adds or subtracts it has no effect.
            const double bigOvalMargin = 0d;//上下面椭圆的内边距
            var ovalW = xStep;
            var ovalH = yStep;

            // Only the ratio ovalW/rx matters below; with ovalW 200 and ovalH 100, rx is 8.
            var rx = (ovalW - (bigOvalMargin * 2)) * 4 / (ovalH - (bigOvalMargin * 2));
            // Works out to ovalH/8: with the numbers above, 200/16 = 12.5, so the bottom ellipse's
            // centre line lies 12.5 above the box bottom.
            var offsetY = (ovalW - (bigOvalMargin * 2)) / (rx * 2) + bigOvalMargin;
            // Works out to 0.075*ovalH: 600/80 = 7.5 with the numbers above, giving the centre
            // line of the top ellipse.
            var offsetY2 = ((ovalW - (bigOvalMargin * 2)) * 3 / (rx * 10)) + bigOvalMargin;

            var pg01 = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                    {
                        new PathFigure()//上弧线1
                        {
                            // The top ellipse spans from 20% to 80% of the width, so the top is
                            // 60% as wide as the bottom.
                            StartPoint = new Point(ovalW/10*8 - bigOvalMargin + marginX,offsetY2 + marginY),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new ArcSegment(new Point(ovalW/10*2 + bigOvalMargin + marginX,offsetY2 + marginY ), new Size(System.Math.Abs(ovalW/100*4) ,System.Math.Abs(ovalH/100)) , 0, true, xStep*yStep<0?SweepDirection.Clockwise :SweepDirection.Counterclockwise, true)
                            }
                        },
                        new PathFigure()//上弧线2
                        {
                            StartPoint = new Point(ovalW/10*8 - bigOvalMargin + marginX,offsetY2 + marginY),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new ArcSegment(new Point(ovalW/10*2 + bigOvalMargin + marginX,offsetY2 + marginY ), new Size(System.Math.Abs(ovalW/100*4) ,System.Math.Abs(ovalH/100)) , 0, true, xStep*yStep>0?SweepDirection.Clockwise :SweepDirection.Counterclockwise, true)
                            }
                        },
                        new PathFigure()//下弧线
                        {
                            StartPoint = new Point(ovalW-bigOvalMargin + marginX,ovalH-offsetY + marginY),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new ArcSegment(new Point( bigOvalMargin + marginX ,ovalH-offsetY + marginY), new Size(System.Math.Abs(ovalW/100*4) ,System.Math.Abs(ovalH/100)) , 0, true, xStep*yStep>0?SweepDirection.Clockwise :SweepDirection.Counterclockwise, true)
                            }
                        },
                        new PathFigure()//侧线1
                        {
                            StartPoint = new Point((ovalW/10*2) + bigOvalMargin + marginX,offsetY2 + marginY),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new LineSegment(new Point(bigOvalMargin + marginX ,ovalH-offsetY + marginY), true)
                            }
                        },
                        new PathFigure()//侧线2
                        {
                            StartPoint = new Point((ovalW/10*8) - bigOvalMargin + marginX,offsetY2 + marginY),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new LineSegment(new Point(ovalW-bigOvalMargin + marginX,ovalH-offsetY + marginY), true)
                            }
                        }
                    }
            };

            #endregion

            #region 绘制小椭圆

            // Drawn with the same end points as the bottom solid arc but the opposite sweep, so it
            // traces the other half of the bottom ellipse.
            var pg02 = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                    {
                        new PathFigure()//上弧线
                        {
                            StartPoint = new Point(ovalW-bigOvalMargin + marginX,ovalH-offsetY + marginY),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new ArcSegment(new Point( bigOvalMargin + marginX ,ovalH-offsetY + marginY), new Size(System.Math.Abs(ovalW/100*4) ,System.Math.Abs(ovalH/100)) , 0, true, xStep*yStep<0?SweepDirection.Clockwise :SweepDirection.Counterclockwise, true)
                            }
                        }
                    }
            }.GetWidenedPathGeometry(dashPen);

            #endregion

            //结果
            pg = Geometry.Combine(pg01.GetWidenedPathGeometry(mypen),pg02 , GeometryCombineMode.Union, null);
            //确认
            using (DrawingContext dc = dv.RenderOpen())
            {
                // Filled without a pen because both parts were already widened into areas.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
