/*
 * Builds a stroke from repeated copies of one picture, stamped at each point of a path. The
 * constructor moves the incoming canvas points into a local box padded by PenThickness and records
 * that box's position and size. It builds the clip either from a square around each point or from
 * a saved clip string. It then fills a DrawingGroup with one ImageDrawing per point, which Draw
 * paints. GetProperty returns the local points, thickness and image path, and DrawingImgByte
 * repaints the element from raw image bytes instead.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class ImageLineElement : BaseElement
    {
        public MatrixTransform ImgTransformMatrixForm = new MatrixTransform(1, 0, 0, 1, 0, 0);

        private DrawingGroup drawingGroup = new DrawingGroup();
        private ImageSource imageSource_;
        private readonly string imageFile_;

        public ImageLineElement(double _width, string _filePath, List<Point> l, string _clip)
        {
            PenThickness = _width;
            imageFile_ = _filePath;
            List<double> tempx = new List<double>();
            List<double> tempy = new List<double>();
            foreach (var t in l)
            {
                tempx.Add(t.X);
                tempy.Add(t.Y);
            }
            // An empty point list makes Min throw InvalidOperationException, so at least one point
            // is required.
            double minx = tempx.Min();
            double maxx = tempx.Max();
            double miny = tempy.Min();
            double maxy = tempy.Max();
            // The box is padded by PenThickness on every side and the points are shifted into it:
            // points (10,20) and (50,60) with thickness 5 give MoveX 5, MoveY 15, a size of 50 by
            // 50, and local points (5,5) and (45,45).
            MoveX = minx - PenThickness;
            MoveY = miny - PenThickness;
            Width = maxx - minx + PenThickness * 2;
            Height = maxy - miny + PenThickness * 2;
            PointList = new List<Point>();
            foreach (var t in l)
                PointList.Add(new Point(t.X - minx + PenThickness, t.Y - miny + PenThickness));
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _width * 2.5
            };
            // The path must be an absolute URI; a relative path makes the Uri constructor throw.
            imageSource_ = new BitmapImage(new System.Uri(imageFile_, System.UriKind.Absolute));
            // Each stamp is a len by len square centred on its point, so the PenThickness padding
            // exactly fits a stamp placed at the box edge.
            double len = PenThickness * 2;
            if (_clip == "")
            {
                PathGeometryClip = new PathGeometry();
                foreach (var t in PointList)
                {
                    PathGeometryClip = Geometry.Combine(PathGeometryClip,
                        new RectangleGeometry(new Rect(t.X - len / 2, t.Y - len / 2, len, len)), GeometryCombineMode.Union, null);
                }
            }
            else
            {
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip),
                    new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
            foreach (var t in PointList)
            {
                drawingGroup.Children.Add(new ImageDrawing(imageSource_,
                    new Rect(t.X - len / 2, t.Y - len / 2, len, len)));
            }
        }

        public override void Draw(DrawingContext drawingContext)
        {
            drawingContext.DrawDrawing(drawingGroup);
        }

        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualImageLine _p = new PropertyVisualImageLine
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
                penThickness = PenThickness,
                ImgPath = imageFile_,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                TopMost = TopMost,
                ZIndex = Zindex
            };
            // The points are copied into a new list so the property object does not share the
            // element's list.
            _p.PointList = new List<Point>();
            foreach (var t in PointList)
            {
                _p.PointList.Add(new Point(t.X, t.Y));
            }
            return _p;
        }

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                    imageSource_ = null;
                }
                disposedValue = true;
            }
        }

        #endregion IDisposable Support

        public void DrawingImgByte(byte[] ImgBytes)
        {
            if (ImgBytes == null) throw new System.Exception("ImgByte is null");
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new System.IO.MemoryStream(ImgBytes);
            image.EndInit();
            image.Freeze();
            // The decoded bytes are drawn stretched over 0,0,Width,Height through the element's
            // own RenderOpen, separately from drawingGroup.
            using (DrawingContext dc = RenderOpen())
            {
                dc.DrawImage(image, new Rect(0, 0, Width, Height));
            }
            image = null;
        }
    }
}
