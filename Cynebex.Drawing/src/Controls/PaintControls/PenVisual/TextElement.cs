/*
 * A board element that shows a single run of text. The constructor formats the text once from the
 * colour, size and font family name it is given. It sets Width and Height either from the measured
 * text or from the explicit w and h. It then builds PathGeometryClip from a rectangle of that size
 * or from a geometry string. Draw paints the preformatted text at the local origin. GetProperty
 * copies the element's state into a PropertyVisualText.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class TextElement : BaseElement
    {
        public string Text;
        public string TxtFontFamily;
        public double FontSize;
        /// <summary>
        /// Built once in the constructor; later changes to Text, FontSize or PenColor do not reach
        /// what Draw paints.
        /// </summary>
        private FormattedText ft;
        public TextElement(Color color, string text, double size, string fontfml, string path, double w = 0, double h = 0)
        {
            PenColor = color;
            Text = text;
            TxtFontFamily = fontfml;
            FontSize = size;
            ft = new FormattedText(Text,
                                   CultureInfo.CurrentCulture,
                                   FlowDirection.LeftToRight,
                                   new Typeface(this.TxtFontFamily),
                                   this.FontSize,
                                   new SolidColorBrush(PenColor));
            // A w of zero selects the measured size and h is ignored; any other w is used together
            // with h as given.
            if (w == 0)
            {
                Width = ft.Width;
                Height = ft.Height;
            }
            else
            {
                Width = w;
                Height = h;
            }
            // An empty path gives a clip equal to the element's box at (0,0); otherwise the string
            // is parsed as geometry.
            if (path == "")
            {
                // Union with an empty rectangle turns the rectangle into a PathGeometry.
                PathGeometryClip = Geometry.Combine(new RectangleGeometry(new Rect(0D, 0D, Width, Height)), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                // The parsed geometry is cast to StreamGeometry, so a converter result of any
                // other type throws here.
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(path), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
        }

        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualText p = new PropertyVisualText()
            {
                ID = this.Id,
                IsLocked = this.IsLocked ,
                Selected = this.IsSelected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                Clip = this.PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                penColor = MyMath.Color2string(this.PenColor),
                penThickness = this.PenThickness,
                Text = this.Text,
                TxtFontFamily = this.TxtFontFamily ,
                FontSize = this.FontSize,
                ZIndex = Zindex
            };
            return p;
        }

        public override void Draw(DrawingContext dc)
        {            
            // Drawn at the local origin; placement on the board is left to the element's
            // transform.
            dc.DrawText(ft, new Point(0D, 0D));
        }
    }

}
