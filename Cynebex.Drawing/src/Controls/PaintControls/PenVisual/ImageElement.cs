/*
 * Shows a picture file as a board element and decodes it lazily on first draw. The constructor
 * records the path and size and remembers a first size: the explicit w and h, or the element size
 * when w is 0. It also builds the clip from a serialized string or from the element bounds. Draw
 * asks Getbitmap for the image, which reads the file once into memory, decodes it at a capped
 * pixel size and wraps it in an ImageDrawing at the first size. GetProperty writes the state back
 * out, with the clip in en-GB number format.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 图片
    /// </summary>
    public class ImageElement : BaseElement
    {
        /// <summary>
        /// Stored path, resolved through CoursewareHelper.GetFilePath before every existence check
        /// and read.
        /// </summary>
        public string FileStr;
        public double ScaleValue = 1;
        /// <summary>
        /// OriginDpi, OriginWidth and OriginHeight set the decode pixel size in Getbitmap. This
        /// class never assigns them, so unless they are set before the first Draw both decode
        /// dimensions come out as 0.
        /// </summary>
        public double OriginDpi;
        public double OriginWidth = 0.0;
        public double OriginHeight = 0.0;
        public bool Resize;
        /// <summary>
        /// Size the ImageDrawing is laid out at. Only the constructor sets it, unlike Width and
        /// Height.
        /// </summary>
        private double FirstWidth;
        private double FirstHeight;
        /// <summary>
        /// bitmap caches the decoded image and id the drawing built from it. Both stay null until
        /// the file is found.
        /// </summary>
        BitmapImage bitmap;
        ImageDrawing id;

        /// <summary>
        /// 图片风格使用 
        /// </summary>
        /// <param name="w">原图片的宽度</param>
        /// <param name="h">原图片的高度</param>
        public ImageElement(double eleWidth, double eleHeight, string path, string _clip, double w = 0, double h = 0)
        {
            this.FileStr = path;
            this.Height = eleHeight;
            this.Width = eleWidth;
            // A w of 0 means no source size was given, so the element size doubles as the first
            // size. h is read only when w is nonzero.
            if (w == 0)
            {
                FirstWidth = eleWidth;
                FirstHeight = eleHeight;
            }
            else
            {
                FirstWidth = w;
                FirstHeight = h;
            }
            // Width and Height must already be set here, because an empty clip becomes a rectangle
            // of that size.
            this.GetPath(_clip);
        }

        public override PropertyVisualBase GetProperty()
        {
            // The clip is written with the en-GB culture, so its numbers do not depend on the
            // machine's current culture.
            return new PropertyVisualImage
            {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                Clip = PathGeometryClip.ToString((IFormatProvider)CultureInfo.CreateSpecificCulture("en-GB")),
                FirstWidth = FirstWidth,
                FirstHeight = FirstHeight,
                ZIndex = Zindex,
                TopMost = this.TopMost,
                FileStr = this.FileStr
            };
        }

        private void GetPath(string _clip)
        {
            if (_clip != "")
            {
                // A union with an empty RectangleGeometry adds no area; it only turns the parsed
                // geometry into a PathGeometry.
                this.PathGeometryClip = Geometry.Combine((Geometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                // With no clip string the clip covers the whole element, for example 0,0 to
                // 200,150 for a 200 by 150 element.
                this.PathGeometryClip = Geometry.Combine(new RectangleGeometry(new Rect(0, 0, Width, Height)), new PathGeometry(), GeometryCombineMode.Union, null);
            }
        }

        private BitmapImage Getbitmap()
        {
            // Decoding happens once, and later calls return the cached bitmap. While the file is
            // missing, bitmap stays null, so every Draw checks the disk again.
            if (bitmap == null)
            {
                if (System.IO.File.Exists(CoursewareHelper.GetFilePath(this.FileStr, "")))
                {
                    bitmap = new BitmapImage() { CacheOption = BitmapCacheOption.Default, CreateOptions = BitmapCreateOptions.None };
                    bitmap.BeginInit();

                    // The whole file is read into a MemoryStream first, so the decoded bitmap
                    // holds no open file handle.
                    bitmap.StreamSource = new MemoryStream(System.IO.File.ReadAllBytes(CoursewareHelper.GetFilePath(this.FileStr, "")));


                    // When the scaled width exceeds twice the main screen width, it is clamped
                    // there and the height shrinks by the same factor. Example: OriginWidth 4000,
                    // OriginHeight 3000, OriginDpi 96 and a screen width of 1920 give w 4000,
                    // clamped to 3840. h then becomes 3000*96*3840/(4000*96) = 2880, which keeps
                    // the 4:3 shape.
                    double w = OriginWidth * OriginDpi / 96;
                    double h = OriginHeight * OriginDpi / 96;
                    if (w > DoubleScreenOperation.MainScreenWidth * 2)
                    {
                        w = DoubleScreenOperation.MainScreenWidth * 2;
                        h = (h * 96 * (w) / (OriginWidth * OriginDpi));
                    }
                    // The casts truncate any fractional pixels.
                    bitmap.DecodePixelWidth = (int)w;
                    bitmap.DecodePixelHeight = (int)h;
                    bitmap.EndInit();
                    // The bitmap is frozen so it can no longer change once decoded.
                    bitmap.Freeze();
                    // The drawing uses FirstWidth by FirstHeight, not the decode size, so clamping
                    // changes only how many pixels back the image, not where it lands.
                    id = new ImageDrawing(bitmap, new Rect(0, 0, this.FirstWidth, this.FirstHeight));
                }
                else
                {
                    id = null;
                }
            }
            else
            {
                return bitmap;
            }
            return bitmap;
        }

        public override void Draw(DrawingContext dc)
        {
            Getbitmap();
            // Nothing is drawn while the file cannot be found.
            if (id != null)
            {
                dc.DrawDrawing(id);
            }
        }
        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            // Cleanup runs only once. BaseDispose runs only when disposing is true.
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
        public override bool HitTest(Geometry geometry)
        {
            // Image hit tests reach the base check only when the ImageEraserable setting is on;
            // otherwise they report no hit.
            if (!Common.Utility.AppConfigHelper.curCfg.ImageEraserable)
                return false;
            else
                return base.HitTest(geometry);
        }
    }
}
