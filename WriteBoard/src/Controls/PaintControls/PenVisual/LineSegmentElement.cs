/*
 * Represents a straight line segment stored in local coordinates. The constructor orders the two
 * absolute endpoints left to right and turns them into offsets from a top-left MoveX/MoveY corner
 * that leaves half a pen thickness of margin. It then builds a flat-capped widened outline. Draw
 * fills that outline with the pen's brush, and GetProperty exports the local endpoints, clip text
 * and placement.
 */
using System;
using System.Windows.Media;
using System.Windows;
using WriteBoard.Common;
using System.Globalization;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class LineSegmentElement : BaseElement
    {
        private Point _StartPoint;
        public Point StartPoint
        {
            get { return _StartPoint; }
            set { _StartPoint = value; }
        }
        private Point _EndPoint;
        public Point EndPoint
        {
            get { return _EndPoint; }
            set { _EndPoint = value; }
        }
        public double CicleAngle=0;
        private PathGeometry drawGeometry;
        /// <param name="_start">绝对坐标</param>
        public LineSegmentElement(double _width, System.Windows.Media.Color color, Point _start, Point _end,string clip)
        { 
            PenThickness = _width;
            PenColor = color;

            // Swaps so StartPoint is the left end, or the upper end when both X values match;
            // MoveX becomes the left X and MoveY the smaller Y. Start (50,30) and end (10,80) give
            // StartPoint (0,50) and EndPoint (40,0) with MoveX 10, MoveY 30.
            if (_start.X > _end.X||(_start.X==_end.X&&_start.Y>_end.Y))
            {
                MoveX = _end.X;
                MoveY = _start.Y<_end.Y?_start.Y:_end.Y;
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
            // Box size is the endpoint span plus one pen thickness, half for each side.
            Width = Math.Abs(_start.X - _end.X)+PenThickness;
            Height = Math.Abs(_start.Y - _end.Y) + PenThickness;

            // Continuing the example with thickness 4: StartPoint (2,52), EndPoint (42,2), MoveX
            // 8, MoveY 28, box 44 by 54.
            _StartPoint.X += PenThickness / 2.0;
            _StartPoint.Y += PenThickness / 2.0;
            _EndPoint.X += PenThickness / 2.0;
            _EndPoint.Y += PenThickness / 2.0;
            MoveX -= PenThickness / 2.0;
            MoveY -= PenThickness / 2.0;

            // Height is never below thickness + 20, so a flat segment still gets a box at least 20
            // units taller than its stroke.
            if (Height < PenThickness + 20)
                Height = PenThickness + 20;
            // Angle from GetAngle180 with StartPoint as vertex, a point 100 units to its right as
            // reference, and EndPoint; a result of ±180 is stored as 0.
            CicleAngle = Utility.MyMath.GetAngle180(new Point(StartPoint.X + 100, StartPoint.Y), EndPoint, StartPoint);
            if (CicleAngle == -180 || CicleAngle == 180)
                CicleAngle = 0;
            PathGeometry rawGeometry = new PathGeometry
            {
                Figures = new PathFigureCollection {
                    new PathFigure
                    {
                        StartPoint = StartPoint,
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(EndPoint,true)
                        }
                    }
                }
            };
                // Flat caps end the outline exactly at the endpoints, unlike the round caps used
                // for freehand strokes.
                mypen = new System.Windows.Media.Pen()
                {
                    EndLineCap = System.Windows.Media.PenLineCap.Flat,
                    StartLineCap = System.Windows.Media.PenLineCap.Flat,
                    Thickness = PenThickness,
                    Brush = new SolidColorBrush(PenColor)
                };
            // Union with an empty geometry turns the widened outline into a PathGeometry.
            drawGeometry = Geometry.Combine(rawGeometry.GetWidenedPathGeometry(mypen), new PathGeometry(), GeometryCombineMode.Union, null);
            // Empty clip text uses the outline itself as the clip; otherwise the text is parsed as
            // path markup.
            if(clip=="")
                PathGeometryClip = Geometry.Combine(rawGeometry.GetWidenedPathGeometry(mypen), new PathGeometry(), GeometryCombineMode.Union, null);
            else
                PathGeometryClip=Geometry.Combine((StreamGeometry)Utility.StaticClass.geometryConverter.ConvertFromString(clip), new RectangleGeometry(), GeometryCombineMode.Union, null);

        }
        /// <summary>
        /// Exports the shifted local StartPoint and EndPoint, not the absolute points the
        /// constructor received, with the clip text written in a fixed culture.
        /// </summary>
        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualLineSegment a = new PropertyVisualLineSegment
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
                penColor = Utility.MyMath.Color2string(PenColor),
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                penThickness = this.PenThickness,
                StartPoint = this.StartPoint,
                EndPoint = this.EndPoint,
                TopMost = this.TopMost,
                ZIndex = this.Zindex 
            };
            return a;
        }

        public override void Draw(DrawingContext dc)
        {

            // Fills with the pen's brush and no outline pen, since drawGeometry already has the
            // line's width.
            dc.DrawGeometry(mypen.Brush, null, drawGeometry);
            
        }
    }
}
