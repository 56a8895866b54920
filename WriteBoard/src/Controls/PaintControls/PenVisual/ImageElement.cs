/*
 * Displays a picture file on the board and loads it lazily on the first Draw. The constructor only
 * records the file name, size and clip. Getbitmap then reads the file and decodes it at a size
 * capped to twice the main screen width. It freezes the result and builds the ImageDrawing that
 * Draw paints at FirstWidth by FirstHeight. OriginWidth, OriginHeight and OriginDpi set the decode
 * size, so they need their values before the first Draw. HitTest reports hits only while the
 * ImageEraserable setting is on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class ImageElement : BaseElement
    {
        public string FileStr;
        public double OriginDpi, OriginWidth, OriginHeight;
        public bool Resize;
        private double FirstWidth;
        private double FirstHeight;
        public double ScaleValue = 1;
        private BitmapImage bitmap;
        private ImageDrawing id;

        public ImageElement(double eleWidth, double eleHeight, string path, string _clip, double w = 0, double h = 0)
        {
            FileStr = path;
            Height = eleHeight;
            Width = eleWidth;
            // A zero w keeps the element size as the drawing size; any other w takes both w and h,
            // even when h is zero.
            if (w == 0)
            {
                FirstWidth = eleWidth;
                FirstHeight = eleHeight;
            }
            else { FirstWidth = w; FirstHeight = h; }
            GetPath(_clip);
        }

        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualImage _p = new PropertyVisualImage
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                FirstWidth = FirstWidth,
                FirstHeight = FirstHeight,
                ZIndex = Zindex,
                TopMost = TopMost,
                FileStr = FileStr
            };
            return _p;
        }

        private void GetPath(string _clip)
        {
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

        private BitmapImage Getbitmap()
        {
            // Loading runs only while bitmap is null; if the file is missing, bitmap stays null
            // and id is cleared, so each later Draw checks for the file again.
            if (this.bitmap == null)
            {
                if (File.Exists(CoursewareHelper.GetFilePath(FileStr, "")))
                {
                    bitmap = new BitmapImage();
                    {
                        bitmap.CacheOption = BitmapCacheOption.Default;
                        bitmap.CreateOptions = BitmapCreateOptions.None;
                    }
                    bitmap.BeginInit();
                    // The whole file is read into memory first, so the decoder reads from the byte
                    // copy and not from the file.
                    bitmap.StreamSource = new MemoryStream(File.ReadAllBytes(CoursewareHelper.GetFilePath(FileStr, "")));
                    // Decode size is the original size scaled by dpi over 96, so a width of 2000
                    // at 192 dpi gives 4000 pixels; if both stay 0, the image decodes at its
                    // native size.
                    double decodewidth = OriginWidth * OriginDpi / 96;
                    double decodeheight = OriginHeight * OriginDpi / 96;
                    // Above twice the main screen width, the width is capped and the height is
                    // scaled by the same ratio: with a 1920 screen, 4000 by 3000 becomes 3840 by
                    // 2880.
                    if (decodewidth > DoubleScreenOperation.MainScreenWidth * 2)
                    {
                        decodewidth = DoubleScreenOperation.MainScreenWidth * 2;
                        decodeheight = decodeheight * 96 * decodewidth / (OriginWidth * OriginDpi);
                    }
                    bitmap.DecodePixelWidth = (int)decodewidth;
                    bitmap.DecodePixelHeight = (int)decodeheight;
                    bitmap.EndInit();
                    // Freezing makes the bitmap read-only before the ImageDrawing takes it.
                    bitmap.Freeze();
                    id = new ImageDrawing(bitmap, new Rect(0, 0, FirstWidth, FirstHeight));
                }
                else
                {
                    id = null;
                }
            }
            else return bitmap;
            return bitmap;
        }

        public override void Draw(DrawingContext dc)
        {
            Getbitmap();
            if (id != null) dc.DrawDrawing(id);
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

        public override bool HitTest(Geometry geometry)
        {
            if (!AppConfigHelper.curCfg.ImageEraserable)
                return false;
            return base.HitTest(geometry);
        }
    }
}
