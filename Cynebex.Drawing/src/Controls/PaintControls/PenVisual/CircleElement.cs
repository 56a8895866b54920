/*
 * Draws a compass-style circle or arc from a start point, an end point, a centre and a signed
 * angle, with text labels for the angle and the radius. The constructor and DrawCicle both take
 * the radius as the distance from the end point to the centre. Both then call GetCircl, which
 * rebuilds the shared drawingGroup and returns the outline kept in PathGeometryClip, and both
 * build the two labels. Draw replays drawingGroup and the labels into a context it is given.
 * DrawCicle renders into this visual under ImgTransformMatrixForm and then sets Width and Height
 * from the rendered bounds. GetProperty saves the points, the signed angle and the clip text, and
 * a saved clip passed back to the constructor replaces the computed outline.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls.SubjectTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual {
    /// <summary>
    /// Circle or arc with a marked centre and labels showing the angle and the radius in
    /// centimetres.
    /// </summary>
    public class CircleElement : BaseElement {
        //虚线的Pen
        private Pen dashPen;

        //画圆的起始点
        private Point _StartPoint;

        /// <summary>
        /// The point and angle setters only store values; nothing is redrawn until DrawCicle runs,
        /// which rebuilds the geometry, labels and size from them.
        /// </summary>
        public Point StartPoint {
            get {
                return _StartPoint;
            }

            set {
                _StartPoint = value;
            }
        }

        //画圆的终止点
        private Point _EndPoint;

        public Point EndPoint {
            get {
                return _EndPoint;
            }

            set {
                _EndPoint = value;
            }
        }

        //画圆的角度
        private double _cirecleangle;

        /// <summary>
        /// The sign sets the sweep in GetCircl: negative draws counterclockwise and positive
        /// clockwise. DrawCicle writes back the magnitude limited to 360 and keeps the sign.
        /// </summary>
        public double CirecleAngle {
            get {
                return _cirecleangle;
            }

            set {
                _cirecleangle = value;
            }
        }

        //画圆的圆心的位置
        private Point _CenterPoint;

        public Point CenterPoint {
            get {
                return _CenterPoint;
            }

            set {
                _CenterPoint = value;
            }
        }

        //是否到达360度
        public bool Angle360 = false;

        private DrawingGroup drawingGroup;
        /// <summary>
        /// ft1 is the angle label and ft2 the radius label; both are rebuilt by the constructor and
        /// by DrawCicle and drawn 30 left of the centre, 10 and 25 below it.
        /// </summary>
        private FormattedText ft1, ft2;
        /// <summary>
        /// Starts as the identity matrix; only DrawCicle pushes it, and Draw leaves it out.
        /// </summary>
        public MatrixTransform ImgTransformMatrixForm = new MatrixTransform( 1, 0, 0, 1, 0, 0 );
        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="_width">线的宽度</param>
        /// <param name="color">线的颜色</param>
        /// <param name="_start">开始的坐标</param>
        /// <param name="_end">结束的坐标</param>
        /// <param name="_center">圆心的坐标</param>
        /// <param name="angle">画圆的角度</param>
        public CircleElement( double _width, Color color, Point _start, Point _end, Point _center, double angle,string _clip ) {
            PenThickness = _width;
            PenColor = color;
            StartPoint = _start;
            EndPoint = _end;
            CenterPoint = _center;
            _cirecleangle = angle;
            // mypen strokes the full circle and the radius line, and its widened outline gives the
            // filled arc shape.
            mypen = new Pen {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _width,
                Brush = new SolidColorBrush( color )
            };
            dashPen = new Pen {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _width,
                Brush = new SolidColorBrush( color ),
                DashCap = PenLineCap.Round,
                DashStyle = new DashStyle( new List<double> { 4, 4 }, 1 )
            };
            // Frozen pens are read-only, so a new thickness or colour needs new pens rather than
            // edits to these.
            mypen.Freeze();
            dashPen.Freeze();
            drawingGroup = new DrawingGroup();
            // The radius is taken from the end point to the centre.
            double __rhor = MyMath.GetPointsLenth( _EndPoint, CenterPoint );

            // In the arc case the returned outline comes from the current Width and Height, so it
            // reflects whatever size the element has when this runs.
            PathGeometryClip = GetCircl( StartPoint, CenterPoint, _EndPoint, _cirecleangle, __rhor );
            // A non-null clip, even an empty one, replaces the computed outline; GetCircl still
            // runs first to fill drawingGroup.
            if (_clip != null) {
                // Union with an empty RectangleGeometry turns the parsed StreamGeometry into a
                // PathGeometry without changing its shape or position.
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            // Label angle: above 360 shows as 360, and exactly 359 is shown as 360 to match the
            // full-circle case in GetCircl.
            double _angle = Math.Abs( _cirecleangle ) > 360 ? 360 : ( Math.Abs( _cirecleangle ) == 359 ? 360 : Math.Abs( _cirecleangle ) );
            // The int cast truncates and the sign is dropped, so -90.7 shows as 90.
            ft1 = new FormattedText(
                (FindResource("Angle") as string) + ":" + (int)_angle + "°",
                CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, new SolidColorBrush(PenColor));
            // One centimetre is taken as MillimeterToPixel(10) pixels, shown with one decimal: if
            // that came to 40, a radius of 100 would read 2.5cm.
            ft2 = new FormattedText(
                (FindResource("Radius") as string) + ":" + (__rhor / ControlTool.MillimeterToPixel(10)).ToString("#0.0") + "cm",
                CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 12, new SolidColorBrush(PenColor));

        }
        /// <summary>
        /// 画圆弧，并返回裁剪区域
        /// </summary>
        /// <param name="start">开始的点</param>
        /// <param name="o">圆心的点</param>
        /// <param name="end"> 结束的点</param>
        /// <param name="cicleAngle">夹角的角度 负则逆时针</param>
        /// <returns></returns>
        PathGeometry GetCircl( Point start, Point o, Point end, double cicleAngle, double rhor ) {
            // Rebuilds drawingGroup on every call. Above 359 degrees, a full circle plus a radius
            // line is drawn; otherwise an arc is drawn.
            this.drawingGroup.Children.Clear();
            // Both 400 and -400 become +360, so a full circle ignores the direction.
            if ( Math.Abs( cicleAngle ) > 359 ) {
                cicleAngle = 360;
            }
            // Shapes are offset by half the pen width so the stroke stays inside positive
            // coordinates.
            double offset = PenThickness / 2;

            // The centre dot and full circle sit in a local box of side 2r: with r = 50 and
            // thickness 4 the centre is (52, 52). The radius line and the arc use the passed
            // points shifted by half the pen width instead.
            double width = rhor * 2;

            double height = width;
            //绘制中点
            EllipseGeometry centerPoint = new EllipseGeometry {
                Center = new Point( width / 2 + offset, height / 2 + offset ),
                RadiusX = 2,
                RadiusY = 2
            };

            // The dot is filled only, with no pen, and added first so later strokes cover it.
            GeometryDrawing centerPointGD = new GeometryDrawing( Brushes.Red, null, centerPoint );
            this.drawingGroup.Children.Add( centerPointGD );

            // An exact comparison is enough because any magnitude above 359 was set to 360 above.
            if ( cicleAngle == 360 ) {
                EllipseGeometry myellipsegeometry = new EllipseGeometry {
                    Center = new Point( width / 2 + offset, height / 2 + offset ),
                    RadiusX = width / 2,
                    RadiusY = height / 2
                };

                GeometryDrawing gd = new GeometryDrawing( null, mypen, myellipsegeometry );
                this.drawingGroup.Children.Add( gd );
                //重影
                PathGeometry p = new PathGeometry {
                    Figures = new PathFigureCollection{
                        new PathFigure{
                            // The line from the start point to the centre marks where the circle
                            // began.
                            StartPoint = new Point( start.X + PenThickness / 2, start.Y + PenThickness / 2 ),
                            IsClosed = false,
                            Segments =new PathSegmentCollection{
                                new LineSegment(new Point( o.X+ PenThickness/2,o.Y+PenThickness/2 ),true)

                            }
                        }

                    }
                };
                // The bounds used next include the dot, the circle and this line.
                GeometryDrawing gdg = new GeometryDrawing( null, mypen, p );
                this.drawingGroup.Children.Add( gdg );
                // For a full circle, the outline is the bounds of everything drawn.
                return Geometry.Combine( new RectangleGeometry( drawingGroup.Bounds ), new RectangleGeometry(), GeometryCombineMode.Union, null );
            }


            // The large-arc flag is set from 180 degrees up, and the sign picks the sweep: -90
            // gives a short counterclockwise arc, 270 a long clockwise one. The rotation argument
            // has no visible effect because both radii are equal.
            PathGeometry p1 = new PathGeometry {
                Figures = new PathFigureCollection {
                     new PathFigure{
                            StartPoint = new Point( start.X + PenThickness / 2, start.Y + PenThickness / 2 ),
                            IsClosed = false,
                            Segments = new PathSegmentCollection{
                                new ArcSegment( 
                                    new Point( end.X+PenThickness/2,end.Y+PenThickness/2 ), 
                                    new Size( rhor, rhor),  
                                    Math.Abs( cicleAngle ),
                                    ( Math.Abs( cicleAngle ) < 180?false:true ), cicleAngle<0? SweepDirection.Counterclockwise: SweepDirection.Clockwise,true )
                            }
                        }

                }   
            };

            // The arc is filled as a widened outline with the pen's brush, so its round caps are
            // part of the geometry rather than a stroke.
            GeometryDrawing gdp = new GeometryDrawing( mypen.Brush, null, p1.GetWidenedPathGeometry( mypen ) );
            this.drawingGroup.Children.Add( gdp );

            // This geometry is built but never added to drawingGroup.
            PathGeometry p11 = new PathGeometry {
                Figures = new PathFigureCollection {
                        new PathFigure{
                            StartPoint = new Point( start.X + PenThickness / 2, start.Y + PenThickness / 22 ),
                            IsClosed = false,
                            Segments = new PathSegmentCollection{
                                new LineSegment(new Point(o.X+PenThickness/2,o.Y+PenThickness/2 ),true),
                                new LineSegment(new Point( end.X+PenThickness/2,end.Y+PenThickness/2 ),false),
                                new LineSegment(new Point( o.X+PenThickness/2 ,o.Y+PenThickness/2  ),true)
                            }
                        }
                }
            };
            // For arcs, the outline is the current Width and Height box, not the arc's own shape.
            return Geometry.Combine( new RectangleGeometry( new Rect( 0, 0, Width, Height ) ), new RectangleGeometry(), GeometryCombineMode.Union, null );
        }

        /// <summary>
        /// No transform is pushed here, so the labels share drawingGroup's coordinates and sit
        /// relative to CenterPoint.
        /// </summary>
        public override void Draw( DrawingContext dc ) {
            dc.DrawDrawing( drawingGroup );
            dc.DrawText( ft1, new Point( CenterPoint.X - 30, CenterPoint.Y + 10 ) );
            dc.DrawText( ft2, new Point( CenterPoint.X - 30, CenterPoint.Y + 25 ) );
        }

        /// <summary>
        /// Redraws into this visual and stores the angle, limited to 360. Width and Height then
        /// cover the drawing from the origin to its far edge, not just its extent.
        /// </summary>
        public void DrawCicle() {
            // RenderOpen replaces everything previously rendered into this visual.
            using ( DrawingContext dc = this.RenderOpen() ) {
                double _rhor = MyMath.GetPointsLenth( _EndPoint, CenterPoint );
                PathGeometryClip = GetCircl( StartPoint, CenterPoint, _EndPoint, _cirecleangle, _rhor );
                dc.PushTransform( ImgTransformMatrixForm );
                dc.DrawDrawing( drawingGroup );
                double _angle = Math.Abs( _cirecleangle ) > 360 ? 360 : ( Math.Abs( _cirecleangle ) == 359 ? 360 : Math.Abs( _cirecleangle ) );
                // The stored angle keeps its sign but is limited: -400 becomes -360 and 359
                // becomes 360, so the next GetCircl draws a full circle.
                this._cirecleangle = _cirecleangle < 0 ? -_angle : _angle;

                ft1 = new FormattedText(
                    (FindResource("Angle")as string) + ":" +( int )_angle+"°"
                    , CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface( "Microsoft YaHei" ), 12, new SolidColorBrush( PenColor ) );
                dc.DrawText( ft1, new Point( CenterPoint.X - 30, CenterPoint.Y + 10 ) );
                ft2 = new FormattedText(
                    (FindResource("Radius") as string) + ":" + (_rhor / ControlTool.MillimeterToPixel( 10 )).ToString("#0.0") + "cm"
                    , CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface( "Microsoft YaHei" ), 12, new SolidColorBrush( PenColor ) );
                dc.DrawText( ft2, new Point( CenterPoint.X - 30, CenterPoint.Y + 25 ) );
                // Pop matches the PushTransform above, so the labels are transformed together with
                // the shapes.
                dc.Pop();
            }
            // Empty bounds give a zero size. Otherwise the far edge is used: bounds with left 10
            // and width 100 give Width 110.
            if ( this.drawingVisual.Drawing.Bounds.IsEmpty ) {
                this.Width = 0;
                this.Height = 0;
            } else {
                this.Width = this.drawingVisual.Drawing.Bounds.Width + this.drawingVisual.Drawing.Bounds.Left;
                this.Height = this.drawingVisual.Drawing.Bounds.Height + this.drawingVisual.Drawing.Bounds.Top;
            }

        }

        /// <summary>
        /// The clip is written with the en-GB culture, so numbers use a full stop as the decimal
        /// separator whatever the current culture is. Cirecleangle is the field as DrawCicle last
        /// limited it.
        /// </summary>
        public override PropertyVisualBase GetProperty() {
            return new PropertyVisualCirecle {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                Clip = this.PathGeometryClip.ToString( CultureInfo.CreateSpecificCulture( "en-GB" ) ),
                Width = this.Width,
                Height = this.Height,
                penColor = MyMath.Color2string( this.PenColor ),
                penThickness = this.PenThickness,
                StartPoint = this.StartPoint,
                EndPoint = this.EndPoint,
                CenterPoint = this.CenterPoint,
                Cirecleangle = _cirecleangle,
                TopMost = this.TopMost,
                ZIndex = this.Zindex
            };
        }
        #region IDispose
        /// <summary>
        /// The disposedValue check lets cleanup run once; BaseDispose and dropping dashPen happen
        /// only when disposing is true.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ( !disposedValue ) {
                if ( disposing ) {
                    BaseDispose();
                    dashPen = null;
                }
                disposedValue = true;
            }
        }
        #endregion IDispose

    }
}
