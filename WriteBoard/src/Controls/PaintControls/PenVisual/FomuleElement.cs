/*
 * Shows a formula as a picture. The constructor turns the formula string into a bitmap in the pen
 * color and wraps it in an ImageDrawing, which Draw paints at the origin at the bitmap's own size
 * rather than at Width and Height. The constructor also sets the clip, either from a serialized
 * geometry string or as a rectangle over the whole element. GetProperty writes the string, color,
 * font size and clip back out.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class FomuleElement : BaseElement
    {
        public string FomuleStr;

        private ImageDrawing id;
        public MatrixTransform ImgTransformMatrixForm = new MatrixTransform(1, 0, 0, 1, 0, 0);
        private double FontSize;

        public FomuleElement(double eleWidth, double eleHeight, Color color, string path, string _clip, double ft = 0)
        {
            FomuleStr = path;
            PenColor = color;
            // With no font size given, it is derived from the height in double arithmetic: a
            // height of 70 gives (70 - 40) * 4 / 3 + 1 = 41.
            if (ft == 0)
                FontSize = (eleHeight - 10 - 30) * 4 / 3 + 1;
            else FontSize = ft;
            BitmapSource source = GetMathImg.GetBitMapFromStr(path, new SolidColorBrush(color), 100);
            // Width and Height must be set before GetPath, because the default clip rectangle is
            // built from them.
            Height = eleHeight;
            Width = eleWidth;
            id = new ImageDrawing(source, new Rect(0, 0, source.Width, source.Height));
            GetPath(_clip);
        }

        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualFomule _p = new PropertyVisualFomule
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
                penColor = PenColor.Color2string(),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                FontSize = FontSize,
                FomuleStr = FomuleStr,
                TopMost = TopMost,
                ZIndex = Zindex
            };
            return _p;
        }

        private void GetPath(string _clip)
        {
            // A non-empty clip string is parsed and unioned with an empty rectangle, which leaves
            // the shape as it is but yields a PathGeometry; otherwise the clip covers the whole
            // element.
            if (_clip != "")
            {
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip),
               new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                PathGeometryClip = Geometry.Combine(
           new RectangleGeometry(new Rect(0, 0, Width, Height)),
           new PathGeometry(), GeometryCombineMode.Union, null);
            }
        }

        public override void Draw(DrawingContext dc)
        {
            dc.DrawDrawing(id);
        }

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                }
                disposedValue = true;
            }
        }

        #endregion IDisposable Support
    }
}
