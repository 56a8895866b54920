/*
 * Draws a circle or an arc from a start point, an end point, a centre and a signed sweep angle,
 * along with angle and radius labels near the centre. The constructor and DrawCicle both measure
 * the radius as the end-to-centre distance and call GetCircl. GetCircl rebuilds the shared
 * drawingGroup and returns a rectangular clip. Draw replays that group onto a caller's context,
 * while DrawCicle renders into the element's own visual under ImgTransformMatrixForm and then
 * resizes the element from the drawing's bounds. GetProperty writes the points, angle and clip out
 * for saving.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.SubjectTools;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.SubjectTools;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class CircleElement : BaseElement
    {
        private Pen dashPen;
        public bool Angle360;
        /// <summary>
        /// Pushed only by DrawCicle, so Draw(DrawingContext) renders without it.
        /// </summary>
        public MatrixTransform ImgTransformMatrixForm = new MatrixTransform(1, 0, 0, 1, 0, 0);
        private Point _StartPoint;
        /// <summary>
        /// 起点
        /// </summary>
        public Point StartPoint
        {
            get { return _StartPoint; }
            set
            {
                _StartPoint = value;
            }
        }
        private Point _EndPoint;
        /// <summary>
        /// 终点
        /// </summary>
        public Point EndPoint
        {
            get { return _EndPoint; }
            set { _EndPoint = value; }
        }
        private double _cirecleangle;
        /// <summary>
        /// 圆弧的角度
        /// </summary>
        public double CirecleAngle
        {
            get { return _cirecleangle; }
            set { _cirecleangle = value; }
        }
        private Point _CenterPoint;
        /// <summary>
        /// 圆心
        /// </summary>
        public Point CenterPoint
        {
            get { return _CenterPoint; }
            set { _CenterPoint = value; }
        }
        /// <summary>
        /// Rebuilt by every GetCircl call and replayed by both drawing paths.
        /// </summary>
        private DrawingGroup drawingGroup;
        /// <summary>
        /// The angle and radius labels. Both the constructor and DrawCicle rebuild them from the
        /// current values.
        /// </summary>
        private FormattedText ft1;
        private FormattedText ft2;
        public CircleElement(double _width, Color color, Point _start, Point _end, Point _center, double angle, string _clip)
        {
            PenThickness = _width;
            PenColor = color;
            StartPoint = _start;
            EndPoint = _end;
            CenterPoint = _center;
            _cirecleangle = angle;
            mypen = new Pen { EndLineCap = PenLineCap.Round, StartLineCap = PenLineCap.Round, Thickness = _width, Brush = new SolidColorBrush(color) };
            dashPen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _width,
                Brush = new SolidColorBrush(color),
                DashCap = PenLineCap.Round,
                DashStyle = new DashStyle(new System.Collections.Generic.List<double> { 4, 4 }, 1)
            };
            mypen.Freeze();
            dashPen.Freeze();
            drawingGroup = new DrawingGroup();
            // The distance from the end point to the centre is used as the radius everywhere
            // below.
            var dissplit = MyMath.GetPointsLenth(_EndPoint, CenterPoint);

            PathGeometryClip = GetCircl(StartPoint, CenterPoint, _EndPoint, _cirecleangle, dissplit);

            // Unlike the stroke element, only a null clip keeps the computed rectangle; any other
            // string, including an empty one, is parsed.
            if (_clip != null)
            {
                //路径点集合转换成PathGeometry对象 
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }

            // The label angle is the magnitude, with values over 360 and exactly 359 shown as 360:
            // −359 shows 360, −90 shows 90 and 400 shows 360.
            double showAngle = Math.Abs(_cirecleangle) > 360 ? 360 : (Math.Abs(_cirecleangle) == 359 ? 360 : Math.Abs(_cirecleangle));
            ft1 = new FormattedText((FindResource("Angle") as string) + ":" + ((int)showAngle).ToString() + "°",
                System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, new SolidColorBrush(PenColor));
            // The pixel radius is divided by ControlTool.MillimeterToPixel(10), the value for ten
            // millimetres, and printed with one decimal and a "cm" suffix.
            ft2 = new FormattedText((FindResource("Radius") as string) + ":" + (dissplit / ControlTool.MillimeterToPixel(10)).ToString("#0.0") + "cm",
                System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, new SolidColorBrush(PenColor));
        }

        PathGeometry GetCircl(Point start, Point o, Point end, double cicleAngle, double rhor)
        {
            // Clearing first keeps repeated calls from stacking old shapes.
            drawingGroup.Children.Clear();
            //目标点
            if (Math.Abs(cicleAngle) > 359)
            {
                cicleAngle = 360;
            }
            // Every point is offset by half the pen width so a stroke centred on the geometry does
            // not extend into negative coordinates.
            double halfPenThickness = PenThickness / 2;
            double rhorX = rhor;
            double rhorY = rhor;
            // These locals shadow the element's Width and Height and hold the diameter. The layout
            // assumes the centre sits at (r, r) in local coordinates.
            double Width = rhorX * 2;
            double Height = rhorY * 2;
            #region 中心点
            // A filled red dot of radius 2 marks the centre.
            EllipseGeometry eg1 = new EllipseGeometry()
            {
                Center = new Point(Width / 2 + halfPenThickness, Height / 2 + halfPenThickness),
                RadiusX = 2,
                RadiusY = 2
            };
            GeometryDrawing gd1 = new GeometryDrawing(Brushes.Red, null, eg1);
            drawingGroup.Children.Add(gd1);
            #endregion
            // A full circle is stroked as an ellipse and gets a radius line from the start point
            // to the centre.
            if (cicleAngle == 360)
            {
                //圆
                EllipseGeometry eg = new EllipseGeometry()
                {
                    Center = new Point(Width / 2 + halfPenThickness, Height / 2 + halfPenThickness),
                    RadiusX = Width / 2,
                    RadiusY = Height / 2
                };
                GeometryDrawing gd = new GeometryDrawing(null, mypen, eg);
                drawingGroup.Children.Add(gd);
                PathGeometry pg1 = new PathGeometry()
                {
                    Figures = new PathFigureCollection()
                            {
                                new PathFigure()
                                {
                                    StartPoint = new Point(start.X+halfPenThickness,start.Y+halfPenThickness),
                                    IsClosed = false,
                                    Segments = new PathSegmentCollection()
                                    {
                                        new LineSegment(new Point(o.X+halfPenThickness, o.Y+halfPenThickness),true),
                                    }
                                }
                            }
                };
                GeometryDrawing gd2 = new GeometryDrawing(null, mypen, pg1);
                drawingGroup.Children.Add(gd2);

                // For the full circle, the clip is the bounding rectangle of the group so far; the
                // Union with an empty rectangle turns it into a PathGeometry.
                return Geometry.Combine(new RectangleGeometry(drawingGroup.Bounds), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                // An open arc from start to end with both radii equal to the radius, so the
                // rotation angle has no visible effect. A magnitude of 180 or more selects the
                // large arc, and a negative angle sweeps counter-clockwise.
                PathGeometry pg1 = new PathGeometry()
                {
                    Figures = new PathFigureCollection()
                    {
                        new PathFigure()
                        {
                            StartPoint = new Point(start.X+halfPenThickness,start.Y+halfPenThickness),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new ArcSegment()
                                {
                                    Point = new Point(end.X+halfPenThickness, end.Y+halfPenThickness),
                                    RotationAngle = Math.Abs(cicleAngle),
                                    Size=new Size(rhor,rhor),
                                    IsLargeArc = Math.Abs(cicleAngle) >= 180 ? true : false,
                                    SweepDirection = cicleAngle < 0?SweepDirection.Counterclockwise:SweepDirection.Clockwise,
                                    IsStroked = true
                                },
                            }
                        }
                    }
                };
                // The arc is added as the filled outline of its widening by the pen, not as a
                // stroke.
                GeometryDrawing gd = new GeometryDrawing(mypen.Brush, null, pg1.GetWidenedPathGeometry(mypen));
                drawingGroup.Children.Add(gd);

                PathGeometry pg2 = new PathGeometry()
                {
                    Figures = new PathFigureCollection()
                    {
                        new PathFigure()
                        {
                            StartPoint = new Point(start.X+halfPenThickness, start.Y+halfPenThickness/22),
                            IsClosed = false,
                            Segments = new PathSegmentCollection()
                            {
                                new LineSegment(new Point(o.X+halfPenThickness, o.Y+halfPenThickness),true),
                                new LineSegment(new Point(end.X+halfPenThickness,end.Y+halfPenThickness),false),
                                new LineSegment(new Point(o.X+halfPenThickness, o.Y+halfPenThickness),true)
                            }
                        }
                    }
                };
                // For an arc, the clip is the square (0, 0, 2r, 2r) built from the radius alone,
                // without the half-pen offset.
                return Geometry.Combine(new RectangleGeometry(new Rect(0, 0, Width, Height)), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
        }

        public override void Draw(DrawingContext dc)
        {
            // Labels are offset from the centre: 30 left, and 10 and 25 below.
            dc.DrawDrawing(drawingGroup);

            double angle = Math.Abs(_cirecleangle) > 360 ? 360 : (Math.Abs(_cirecleangle) == 359 ? 360 : Math.Abs(_cirecleangle));
            dc.DrawText(ft1, new Point((CenterPoint.X - 30), (CenterPoint.Y + 10)));
            dc.DrawText(ft2, new Point((CenterPoint.X - 30), (CenterPoint.Y + 25)));
        }

        public void DrawCicle()
        {
            // Re-renders the element's own content, replacing whatever it held before.
            using (DrawingContext dc = this.RenderOpen())
            {
                //目标点
                var dissplit = MyMath.GetPointsLenth(_EndPoint, CenterPoint);
                // Radius and clip are recomputed from the current points and angle, so callers can
                // move the points and then call this method.
                PathGeometryClip = GetCircl(StartPoint, CenterPoint, _EndPoint, _cirecleangle, dissplit);

                // Popped after the labels, so the transform applies to both the shapes and the
                // text.
                dc.PushTransform(ImgTransformMatrixForm);

                dc.DrawDrawing(drawingGroup);

                double angle = Math.Abs(_cirecleangle) > 360 ? 360 : (Math.Abs(_cirecleangle) == 359 ? 360 : Math.Abs(_cirecleangle));
                // The stored angle is normalised here, so a saved element later records the
                // capped value with its sign kept.
                _cirecleangle = _cirecleangle < 0 ? -angle : angle;
                ft1 = new FormattedText((FindResource("Angle") as string) + ":" + ((int)angle).ToString() + "°",
                System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, new SolidColorBrush(PenColor));
                dc.DrawText(ft1, new Point((CenterPoint.X - 30), (CenterPoint.Y + 10)));
                ft2 = new FormattedText((FindResource("Radius") as string) + ":" + (dissplit / ControlTool.MillimeterToPixel(10)).ToString("#0.0") + "cm",
                System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, new SolidColorBrush(PenColor));
                dc.DrawText(ft2, new Point((CenterPoint.X - 30), (CenterPoint.Y + 25)));
                dc.Pop();
            }
            // Width and Height become the right and bottom edges of the drawing's bounds, measured
            // from local zero. A drawing at Left 5 with Width 100 gives Width 105, and an empty
            // drawing gives 0 × 0.
            if (drawingVisual.Drawing.Bounds.IsEmpty)
            {
                Width = 0;
                Height = 0;
            }
            else
            {
                Width = drawingVisual.Drawing.Bounds.Width + drawingVisual.Drawing.Bounds.Left;
                Height = drawingVisual.Drawing.Bounds.Height + drawingVisual.Drawing.Bounds.Top;
            }
        }


        public override PropertyVisualBase GetProperty()
        {
            // The clip is written in the fixed en-GB culture so the constructor can parse it back.
            // The colour goes through MyMath.Color2string.
            PropertyVisualCirecle propertyCirecle = new PropertyVisualCirecle
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                Width = Width,
                Height = Height,
                penColor = MyMath.Color2string(PenColor),
                penThickness = PenThickness,
                StartPoint = StartPoint,
                EndPoint = EndPoint,
                CenterPoint = CenterPoint,
                Cirecleangle = _cirecleangle,
                TopMost = TopMost,
                ZIndex = Zindex
            };
            return propertyCirecle;
        }
        protected override void Dispose(bool disposing)
        {
            // disposedValue makes repeat calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                    dashPen = null;

                }

                disposedValue = true;
            }
        }
    }
}
