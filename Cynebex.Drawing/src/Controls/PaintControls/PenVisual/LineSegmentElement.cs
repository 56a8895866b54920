/*
 * Builds a straight segment as a filled outline in its own local space. The constructor orders the
 * two ends, converts them to coordinates relative to MoveX and MoveY with half a pen thickness of
 * padding, records the segment's angle, and widens the segment with a flat-capped pen. That
 * outline is drawn and, unless clip text is given, also used as the clip. GetProperty copies the
 * local points and these values into a PropertyVisualLineSegment.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class LineSegmentElement : BaseElement
    {
        private Point _StartPoint;
        /// <summary>
        /// Local coordinates that already include the half-thickness padding; adding MoveX and
        /// MoveY gives the canvas position.
        /// </summary>
        public Point StartPoint
        {
            get
            {
                return _StartPoint;
            }

            set
            {
                _StartPoint = value;
            }
        }

        private Point _EndPoint;
        public Point EndPoint
        {
            get
            {
                return _EndPoint;
            }

            set
            {
                _EndPoint = value;
            }
        }

        /// <summary>
        /// Angle at StartPoint between a point 100 units to its right and EndPoint, as returned by
        /// MyMath.GetAngle180, with ±180 stored as 0.
        /// </summary>
        public double CicleAngle;

        private PathGeometry drawGeometry;

        public LineSegmentElement(double _width, Color color, Point _start, Point _end, string clip)
        {
            PenThickness = _width;
            PenColor = color;

            // The ends are ordered so StartPoint is the left end, or the upper end when both share
            // an X, and MoveY is the smaller Y. For example, start (50,10), end (20,30) and
            // thickness 4 are swapped into local start (0,20) and end (30,0) with Width 34 and
            // Height 24. The padding then gives (2,22) and (32,2), with MoveX 18 and MoveY 8.
            if (_start.X > _end.X || (_start.X == _end.X && _start.Y > _end.Y))
            {
                MoveX = _end.X;
                MoveY = _start.Y < _end.Y ? _start.Y : _end.Y;

                _EndPoint.X = _start.X - MoveX;
                _EndPoint.Y = _start.Y - MoveY;
                _StartPoint.X = _end.X - MoveX;
                _StartPoint.Y = _end.Y - MoveY;
            }
            else
            {
                MoveX = _start.X;
                MoveY = _start.Y < _end.Y ? _start.Y : _end.Y;
                _StartPoint.X = _start.X - MoveX;
                _StartPoint.Y = _start.Y - MoveY;
                _EndPoint.X = _end.X - MoveX;
                _EndPoint.Y = _end.Y - MoveY;
            }
            // Each extent gets one full thickness so the widened stroke fits inside the box.
            Width = Math.Abs(_start.X - _end.X) + PenThickness;
            Height = Math.Abs(_start.Y - _end.Y) + PenThickness;
            _StartPoint.X += PenThickness / 2;
            _StartPoint.Y += PenThickness / 2;
            _EndPoint.X += PenThickness / 2;
            _EndPoint.Y += PenThickness / 2;
            MoveX -= PenThickness / 2;
            MoveY -= PenThickness / 2;
            // A flat or nearly flat segment still gets a box at least 20 units taller than the
            // pen.
            if (Height < PenThickness + 20) Height = PenThickness + 20;
            CicleAngle = MyMath.GetAngle180(new Point(StartPoint.X + 100, StartPoint.Y), EndPoint, StartPoint);
            if (CicleAngle == -180 || CicleAngle == 180) CicleAngle = 0;
            //转换成Geometry

            var drawgeometry = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = StartPoint,
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new System.Windows.Media.LineSegment(EndPoint, true)
                        }
                    }
                }
            };
            // Flat caps make the outline end exactly at the two points, unlike the round caps used
            // for freehand lines.
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Flat,
                StartLineCap = PenLineCap.Flat,
                Thickness = PenThickness,
                Brush = new SolidColorBrush(PenColor)
            };
            // The union with an empty geometry turns the widened outline into a stored
            // PathGeometry.
            drawGeometry = Geometry.Combine(drawgeometry.GetWidenedPathGeometry(mypen), new PathGeometry(), GeometryCombineMode.Union, null);
            if (clip == "")
            {
                PathGeometryClip = Geometry.Combine(drawgeometry.GetWidenedPathGeometry(mypen), new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                // Clip text is parsed as a path and converted the same way.
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
        }
        public override PropertyVisualBase GetProperty()
        {
            // The clip is serialized with the fixed en-GB culture so the text doesn't depend on
            // the current culture.
            return new PropertyVisualLineSegment
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                penColor = MyMath.Color2string(PenColor),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                penThickness = PenThickness,
                StartPoint = StartPoint,
                EndPoint = EndPoint,
                TopMost=TopMost,
                ZIndex=Zindex
            };
        }
        public override void Draw(DrawingContext dc)
        {
            // Filled with the pen's brush and no pen, because drawGeometry is already the stroke
            // outline.
            dc.DrawGeometry(mypen.Brush, null, drawGeometry);
        }

     
    }
}
