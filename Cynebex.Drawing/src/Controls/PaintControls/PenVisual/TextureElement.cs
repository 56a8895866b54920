/*
 * A finished texture stroke on the board. The constructor widens the polyline through the given
 * points into an outline. It shifts that outline so its box starts near the local origin, with
 * MoveX and MoveY holding the shift. It then fills the outline with the image from _filePath,
 * tiled at the image's pixel size. Draw paints that outline, and GetProperty copies the state and
 * the points for saving. Dispose releases the image objects and the stream geometry.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class TextureElement : BaseElement
    {
        private readonly string imageFile_;
        private BitmapImage bitmapImage;
        private ImageDrawing imgDrawing;
        private Rect textureRec;
        private DrawingBrush drawingBrush;
        private StreamGeometry streamGeometry = null;
        private PathGeometry drawGeometry;
        /// <summary>
        /// The disposedValue guard makes repeated calls do nothing; resources are released only
        /// when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                    bitmapImage = null;
                    imgDrawing = null;
                    drawingBrush = null;
                    if (streamGeometry!=null)
                    {
                        streamGeometry.Clear();
                    }
                    streamGeometry = null;
                }

                // Set in both cases, so a later call with disposing true no longer clears the
                // fields.
                disposedValue = true;
            }
        }

        public TextureElement(double _width, string _filePath, List<Point> l , string _clip)
        {
            this.PenThickness = _width;
            imageFile_ = _filePath;
            Uri imageSource = new Uri(imageFile_, UriKind.Absolute);
            bitmapImage = new BitmapImage(imageSource);
            // Tile size equals the image's pixel size, as in the preview texture brush.
            textureRec = new Rect(0D, 0D, bitmapImage.PixelWidth, bitmapImage.PixelHeight);
            PointList = new List<Point>();
            // First throws on an empty list, so at least one point is required.
            Point p1 = l.First();
            // MoveX and MoveY are zero while the points are copied, so PointList keeps the
            // original board coordinates.
            MoveX = 0;
            MoveY = 0;
            foreach (var p in l)
            {
                PointList.Add(new Point(p.X - MoveX, p.Y - MoveY));
            }
            imgDrawing = new ImageDrawing
            {
                ImageSource = bitmapImage,
            };
            mypen = new Pen(null, _width)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round
            };
            streamGeometry = new StreamGeometry();
            using (var ctx = streamGeometry.Open())
            {
                // The figure starts at the first point, and the loop then draws a line to every
                // point, including the first, so the first segment has zero length.
                ctx.BeginFigure(PointList[0], false, false);
                foreach (var item in PointList)
                {
                    ctx.LineTo(item, true, true);
                }
            }
            // Widening with round caps gives the outline that the texture fills.
            PathGeometry pg = streamGeometry.GetWidenedPathGeometry(mypen);
            var r = pg.Bounds;
            // For widened bounds (50,40) sized 100×60 with thickness 10, MoveX is 45, MoveY is 35,
            // Width is 110 and Height is 70, so the shifted outline spans 5 to 105 by 5 to 65.
            MoveX = r.Left - PenThickness/2;
            MoveY = r.Top - PenThickness / 2;
            this.Height = r.Height + this.PenThickness;
            this.Width = r.Width + this.PenThickness;
            pg.Transform = new TranslateTransform(0 - this.MoveX, 0 - this.MoveY);
            // Combining applies the translate transform to the coordinates, so drawGeometry is
            // already in local space.
            this.drawGeometry = Geometry.Combine(pg, new PathGeometry(), GeometryCombineMode.Union, null);
            if (_clip=="")
            {
                // With no clip string the clip is the shifted outline itself.
                this.PathGeometryClip = Geometry.Combine(pg, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                this.PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            // The first point, shifted into local space, with a square the size of the pen.
            imgDrawing.Rect = new Rect(p1.X - MoveX, p1.Y - MoveY, PenThickness, PenThickness);
            drawingBrush = new DrawingBrush
            {
                Drawing = imgDrawing,
                TileMode = TileMode.Tile,
                Viewport = textureRec,
                ViewportUnits = BrushMappingMode.Absolute,
            };
            // These replace the values set above with the far right and bottom edges of the clip's
            // bounds, e.g. left 5 plus width 100 gives Width 105.
            this.Width = this.PathGeometryClip.Bounds.Width + this.PathGeometryClip.Bounds.Left;
            this.Height = this.PathGeometryClip.Bounds.Height + this.PathGeometryClip.Bounds.Top;
        }

        public override void Draw(DrawingContext dc)
        {
            // No pen is passed because drawGeometry is already the stroke's area.
            dc.DrawGeometry(drawingBrush, null, drawGeometry);
        }

        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualTexture p = new PropertyVisualTexture()
            {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                Clip = this.PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                penThickness = this.PenThickness,
                ImgPath = this.imageFile_,
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                ZIndex = Zindex
            };
            // A new list is built so the snapshot shares no list with the element; the points stay
            // in their original board coordinates.
            p.PointList = new List<Point>();
            foreach (var item in this.PointList)
            {
                p.PointList.Add(new Point(item.X, item.Y));
            }
            return p;
        }
    }
}
