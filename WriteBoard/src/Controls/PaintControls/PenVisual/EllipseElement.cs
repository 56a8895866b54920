/*
 * Builds a fixed ellipse inside an OriWidth by OriHeight box, either as a ring stroked with a pen
 * or as a solid region. The constructor computes the geometry once, Draw fills it with the brush,
 * and GetProperty copies the state, including the original box size, into a PropertyVisualEllipse.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class EllipseElement : BaseElement
    {
        public bool IsFill;

        private PathGeometry drawGeometry;

        public double OriWidth, OriHeight;


        public EllipseElement(double oriw, double orih, double eleWidth, double eleHeight, double _penthickness,
                              Color _color
                              , bool _isfill,
                              string _clip)
        {
            IsFill = _isfill;
            PenThickness = _penthickness;
            PenColor = _color;
            OriWidth = oriw;
            OriHeight = orih;
            Height = eleHeight;
            Width = eleWidth;

            // This pen has no brush; it only supplies the thickness used for widening.
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _penthickness
            };
            mybrush = new SolidColorBrush(_color);
            // Radii are reduced by half the thickness so the widened stroke stays inside the box:
            // oriw 100, orih 60 and thickness 4 give centre (50,30) and radii 48 and 28, so the
            // outer edge just reaches 100 and 60.
            var drawEllipse
                = new EllipseGeometry
                      {
                          Center = new Point(oriw/2, orih/2),
                          RadiusX = (oriw - _penthickness)/2,
                          RadiusY =
                              (orih - _penthickness)/2
                      };

            // A ring is the pen-widened outline and a filled ellipse is the outlined area, so in
            // both cases Draw only has to fill.
            if (!IsFill)
                drawGeometry = drawEllipse.GetWidenedPathGeometry(mypen);
            else
                drawGeometry = drawEllipse.GetOutlinedPathGeometry();

            // With no clip string the clip matches the drawn shape; otherwise the string is parsed
            // into a stream geometry and unioned with an empty rectangle to give a PathGeometry.
            if (_clip == "")
            {
                if (!IsFill)
                    PathGeometryClip = drawEllipse.GetWidenedPathGeometry(mypen);
                else
                    PathGeometryClip = drawEllipse.GetOutlinedPathGeometry();
            }
            else
                PathGeometryClip = Geometry.Combine(
                    (StreamGeometry) StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(),
                    GeometryCombineMode.Union, null);
        }


        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

        public override PropertyVisualBase GetProperty()
        {
            // As with the other elements, Clip is serialized with the en-GB culture so the number
            // format stays fixed.
            var p = new PropertyVisualEllipse
            {
                ID = Id, IsLocked = IsLocked,
                Selected = IsSelected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix, penThickness = PenThickness,
                IsFill = IsFill, penColor = MyMath.Color2string(PenColor), TopMost = TopMost, ZIndex = Zindex,
                OriHeight = OriHeight, OriWidth = OriWidth
            };
            return p;
        }
    }
}
