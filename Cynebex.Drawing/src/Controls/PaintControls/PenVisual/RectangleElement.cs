/*
 * Holds a placed rectangle as two geometries: a clip, and a drawn shape that Draw fills with the
 * element's brush. A new rectangle builds its clip from the element size, inset by half the pen
 * thickness and either filled or widened into a stroke ring. A restored one parses a stored clip
 * string. The drawn shape is parsed from _path when one is given, otherwise from the clip's text
 * form. GetProperty writes both geometries back out as en-GB text for the next restore.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class RectangleElement : BaseElement
    {
        public bool IsFill;
        /// <summary>
        /// Kept separate from PathGeometryClip, so each can be serialised and restored on its own.
        /// </summary>
        private PathGeometry drawGeometry;

        /// <summary>
        /// The fields set before GetPath matter: it reads IsFill, PenThickness, Width, Height and
        /// mypen, so it must run after they are assigned.
        /// </summary>
        public RectangleElement(double eleWidth, double eleHeight, double _width, Color color, bool _isFill, string _clip, string _path = "")
        {
            this.IsFill = _isFill;
            this.PenThickness = _width;
            this.PenColor = color;
            this.Width = eleWidth;
            this.Height = eleHeight;
            this.PointList = new List<Point>();
            this.mypen = new Pen { EndLineCap = PenLineCap.Round, StartLineCap = PenLineCap.Round, Thickness = _width };
            this.mybrush = new SolidColorBrush(color);
            GetPath(_clip, _path);
            // Combine returns a new geometry, so drawGeometry and PathGeometryClip end up as
            // separate objects with the same shape.
            if (_path == "")
            {
                // This re-parses the clip's text form, using the invariant culture, into a separate
                // StreamGeometry for drawing.
                this.drawGeometry = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(this.PathGeometryClip.ToString(CultureInfo.InvariantCulture)),
                new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                // A saved draw geometry is parsed and used as given, with no transform, so it
                // keeps the coordinates it was saved with.
                this.drawGeometry = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_path),
                new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
           

        }
        /// <summary>
        /// Both geometries are written in en-GB, which uses '.' for decimals, so the text can be
        /// parsed back by the same converter that the constructor uses.
        /// </summary>
        public override PropertyVisualBase GetProperty()
        {
            return new PropertyVisualRectangle
            {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                drawGeomotry = this.drawGeometry.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                Clip = this.PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                ZIndex = this.Zindex,
                penColor = MyMath.Color2string(this.PenColor),
                penThickness = this.PenThickness,
                TopMost = this.TopMost,
                IsFill = this.IsFill
            };
        }

        /// <summary>
        /// An empty _clip builds the clip from the current size. Any other value is parsed as
        /// stored path text. _path is not read here.
        /// </summary>
        private void GetPath(string _clip, string _path)
        {
            if(_clip=="")
            { 
                double width = this.Width;
                double height = this.Height;
                // The half-thickness inset keeps the widened ring inside the element. With width
                // 100, height 60 and thickness 4 the corners are (2,2), (2,58), (98,58) and
                // (98,2), and the 4-pixel ring then spans 0 to 100 and 0 to 60.
                double offset = this.PenThickness / 2;
                PathGeometry rectPathGeometry = new PathGeometry
                {
                    Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint=new Point(offset,offset),
                        IsClosed=true,
                        Segments=new PathSegmentCollection
                        {
                            new LineSegment(new Point(offset,height-offset),true),
                            new LineSegment(new Point(width-offset,height-offset),true),
                            new LineSegment(new Point(width-offset,offset),true)
                        }
                    }
                }
                };

                // A filled rectangle keeps the same inset, so the fill stops half a pen thickness
                // short of each edge.
                if (IsFill)
                {
                    this.PathGeometryClip = Geometry.Combine(rectPathGeometry, new PathGeometry(), GeometryCombineMode.Union, null);
                }
                else
                {
                    // Widening by the pen gives a ring of the pen's thickness, with square corners
                    // because the pen has no round join.
                    this.PathGeometryClip = rectPathGeometry.GetWidenedPathGeometry(this.mypen);
                }
            }
            else
            {
                // The union with an empty RectangleGeometry and no transform only changes the
                // parsed geometry into a PathGeometry, leaving its coordinates as stored.
                this.PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }

        }
        public override void Draw(DrawingContext dc)
        {
            // No pen is passed: an outlined rectangle's stroke is already widened into the
            // geometry, and a filled one needs no border.
            dc.DrawGeometry(mybrush, null, this.drawGeometry);
        }
    }
}
