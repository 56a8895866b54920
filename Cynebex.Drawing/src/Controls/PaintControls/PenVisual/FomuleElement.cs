/*
 * Wraps a formula string as a drawable element. The constructor renders the string to a bitmap in
 * the pen color, keeps it as an ImageDrawing, and builds a clip geometry either from serialized
 * clip text or from the element rectangle. Draw replays that stored image. GetProperty packs
 * position, size, clip, color, transform, font size and formula text into a PropertyVisualFomule,
 * and Dispose runs the base cleanup at most once.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 公式使用的画笔（WpfMath）
    /// </summary>
    public class FomuleElement : BaseElement
    {
        public MatrixTransform ImgTransformMatrixForm = new MatrixTransform(1, 0, 0, 1, 0, 0);
        /// <summary>
        /// Rendered formula image, built once in the constructor and replayed unchanged by Draw.
        /// </summary>
        ImageDrawing id;
        public string FomuleStr;
        private double FontSize;
        /// <summary>
        /// FontSize is only stored for saving; the bitmap is rendered with a fixed 100 whatever the
        /// font size. Worked example: eleHeight 100 gives (60)*4/3+1 = 81.
        /// </summary>
        public FomuleElement(double eleWidth, double eleHeight, Color color, string path, string _clip, double ft = 0)
        {
            // The path argument carries the formula text, which is both rendered and saved.
            this.FomuleStr = path;
            this.PenColor = color;

            //公示的编辑器有两种，一种固定字体Element，这种时候ft为0，通过外部传入尺寸获得合适字体（可能模糊）
            if (ft == 0)
                this.FontSize = (eleHeight - 40) * 4 / 3 + 1;
            else
                //一种固定字体FormulaControl，根据渲染后rendersize获得尺寸
                this.FontSize = ft;

            BitmapSource bitmapSource = GetMathImg.GetBitMapFromStr(path, new SolidColorBrush(color), 100);

            // Width and Height must be set before GetPath, because an empty clip is built from
            // them.
            this.Height = eleHeight;
            this.Width = eleWidth;
            // The formula is drawn at the bitmap's own size, not at Width and Height.
            id = new ImageDrawing(bitmapSource, new Rect(0, 0, bitmapSource.Width, bitmapSource.Height));

            this.GetPath(_clip);
        }


        public override PropertyVisualBase GetProperty()
        {
            return new PropertyVisualFomule
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString((IFormatProvider)CultureInfo.CreateSpecificCulture("en-GB")),
                penColor = MyMath.Color2string(PenColor),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                FontSize = FontSize,
                FomuleStr = FomuleStr,
                TopMost = this.TopMost,
                ZIndex = this.Zindex,

            };
        }

        /// <summary>
        /// An empty clip means the whole element rectangle. Otherwise the parsed clip is normalised
        /// with a union.
        /// </summary>
        private void GetPath(string _clip)
        {
            if (_clip != "")
            {
                // Geometry.Combine returns a PathGeometry, so the clip ends up as a PathGeometry
                // whichever branch runs.
                this.PathGeometryClip = Geometry.Combine((Geometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                this.PathGeometryClip = Geometry.Combine(new RectangleGeometry(new Rect(0, 0, Width, Height)), new PathGeometry(), GeometryCombineMode.Union, null);
            }
        }

        public override void Draw(DrawingContext dc)
        {
            dc.DrawDrawing(id);
        }
        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing; BaseDispose runs only on an explicit
            // dispose (disposing true), not when called with false.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.BaseDispose();
                }
                this.disposedValue = true;
            }
        }
        #endregion
    }
}
