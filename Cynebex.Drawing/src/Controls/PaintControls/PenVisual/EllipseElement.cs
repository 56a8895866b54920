/*
 * Represents a finished ellipse element that builds an ellipse in the original width and height
 * and turns it into either a ring outline or a solid shape, depending on IsFill. Draw fills that
 * geometry, the clip comes from the same geometry unless a serialized clip string is given, and
 * GetProperty copies the state into a PropertyVisualEllipse.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class EllipseElement : BaseElement
    {
        public bool IsFill;

        private PathGeometry drawGeometry;

        /// <summary>
        /// Size the ellipse geometry is built in; Width and Height are set from the separate
        /// element size arguments.
        /// </summary>
        public double OriWidth;

        public double OriHeight;

        public EllipseElement(double oriw, double orih, double eleWidth, double eleHeight, double _penthickness, Color _color, bool _isfill, string _clip)
        {
            IsFill = _isfill;
            PenThickness = _penthickness;
            PenColor = _color;
            OriWidth = oriw;
            OriHeight = orih;
            Height = eleHeight;
            Width = eleWidth;
            // This pen has no brush; it only supplies thickness and caps for widening.
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _penthickness
            };
            mybrush = new SolidColorBrush(_color);
            // Radii are shrunk by half the pen thickness so the widened ring ends exactly at the
            // box: oriw 100 and thickness 10 give centre 50 and radius 45, so the ring spans 0 to
            // 100.
            var ellipseGeometry = new EllipseGeometry(new Point(oriw / 2.0, orih / 2.0), (oriw - _penthickness) / 2.0, (orih - _penthickness) / 2.0);
            if (!IsFill)
            {
                drawGeometry = ellipseGeometry.GetWidenedPathGeometry(mypen);
            }
            else
            {
                // Filled mode keeps only the inner ellipse, 5 to 95 in that example, without the
                // stroke band.
                drawGeometry = ellipseGeometry.GetOutlinedPathGeometry();
            }
            if (_clip == "")
            {
                if (!IsFill)
                {
                    PathGeometryClip = ellipseGeometry.GetWidenedPathGeometry(mypen);
                }
                else
                {
                    PathGeometryClip = ellipseGeometry.GetOutlinedPathGeometry();
                }
            }
            else
            {
                PathGeometryClip = Geometry.Combine((StreamGeometry) StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
        }

        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

        public override PropertyVisualBase GetProperty()
        {
            return new PropertyVisualEllipse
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
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                penThickness = PenThickness,
                IsFill = IsFill,
                penColor = MyMath.Color2string(PenColor),
                TopMost = TopMost,
                ZIndex = Zindex,
                OriHeight = OriHeight,
                OriWidth = OriWidth
            };
        }
    }
}
