/*
 * Stores a stroke drawn with a picture instead of ink, stamping the same image as a square at each
 * point. The constructor shifts the points into a bounding box padded by PenThickness on every
 * side and moves the element to that box. It then builds the clip from a serialized string or as
 * the union of the stamp squares, and fills a DrawingGroup with one ImageDrawing per point. Draw
 * replays that group, GetProperty writes the state with a copy of the points, and DrawingImgByte
 * replaces the visual's content with one image stretched over the element.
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
    /// <summary>
    /// 图片线条使用的画笔
    /// </summary>
    public class ImageLineElement : BaseElement
    {
        private ImageSource imageSource_;

        public MatrixTransform ImgTransformMatrixForm = new MatrixTransform(1, 0, 0, 1, 0, 0);

        private readonly string imageFile_;
        /// <summary>
        /// Filled once in the constructor and drawn unchanged, so later edits to PointList do not
        /// reach it.
        /// </summary>
        private DrawingGroup drawingGroup = new DrawingGroup();

        #region 构造函数

        /// <summary>
        /// 使用指定的画笔粗度，画图片线条
        /// </summary>
        /// <param name="_width">画笔粗度</param>
        /// <param name="_filePath">图片路径</param>
        /// <param name="l">点集</param>
        /// <param name="_clip">裁剪路径</param>
        public ImageLineElement(double _width, string _filePath, List<Point> l, string _clip)
        {
            this.PenThickness = _width;
            this.imageFile_ = _filePath;
            // An empty point list makes Min throw InvalidOperationException, so at least one point
            // is required.
            List<double> x_axis = new List<double>();
            List<double> Y_axis = new List<double>();
            foreach (var p in l)
            {
                x_axis.Add(p.X);
                Y_axis.Add(p.Y);
            }

            var x_min = x_axis.Min();
            var x_max = x_axis.Max();
            var y_min = Y_axis.Min();
            var y_max = Y_axis.Max();
            // Example: points (10,20) and (30,50) with thickness 5 give MoveX 5, MoveY 15, Width
            // 30 and Height 40. The stored points become (5,5) and (25,35), so every point sits at
            // least PenThickness from each edge.
            this.MoveX = x_min - this.PenThickness;
            this.MoveY = y_min - this.PenThickness;
            this.Width = x_max - x_min + this.PenThickness * 2;
            this.Height = y_max - y_min + this.PenThickness * 2;
            this.PointList = new List<Point>();
            foreach (var p in l)
            {
                this.PointList.Add(new Point(p.X - x_min + this.PenThickness, p.Y - y_min + this.PenThickness));
            }
            // mypen gets 2.5 times the given width and round caps, while the image stamps below
            // use wh, twice PenThickness.
            mypen = new Pen
            {

                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _width * 2.5
            };

            // The path must be absolute; a relative string makes the Uri constructor throw
            // UriFormatException.
            imageSource_ = new BitmapImage(new Uri(imageFile_, UriKind.Absolute));
            // wh is the stamp side, twice PenThickness. Each square is centered on its point and
            // just reaches the padded box edge when the point is at an extreme.
            double wh = this.PenThickness * 2;
            if (_clip == "")
            {
                // Without a clip string, the clip grows point by point as the union of all stamp
                // squares, so it covers exactly where images are drawn.
                this.PathGeometryClip = new PathGeometry();

                foreach (var p in this.PointList)
                {
                    this.PathGeometryClip = Geometry.Combine(this.PathGeometryClip, new RectangleGeometry(new Rect(p.X - wh / 2, p.Y - wh / 2, wh, wh)), GeometryCombineMode.Union, null);
                }
            }
            else
            {
                // The union with an empty rectangle only converts the parsed clip into a
                // PathGeometry.
                this.PathGeometryClip = Geometry.Combine((Geometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);

            }
            foreach (var p in this.PointList)
            {
                // One ImageDrawing per point, each one drawing the same imageSource_.
                this.drawingGroup.Children.Add(new ImageDrawing(this.imageSource_, new Rect(p.X - wh / 2, p.Y - wh / 2, wh, wh)));
            }
        }

        #endregion 构造函数

        #region 虚方法

        public override void Draw(DrawingContext drawingContext)
        {
            drawingContext.DrawDrawing(drawingGroup);
        }

        public override PropertyVisualBase GetProperty()
        {
            // The clip is serialized with the en-GB culture, so its number format does not follow
            // the machine's culture.
            PropertyVisualImageLine pv = new PropertyVisualImageLine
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
                penThickness = this.PenThickness,
                ImgPath = this.imageFile_,
                Clip = this.PathGeometryClip.ToString((IFormatProvider)CultureInfo.CreateSpecificCulture("en-GB")),
                TopMost = this.TopMost,
                ZIndex = this.Zindex

            };
            // The points are copied into a new list, so the property object does not share this
            // element's list.
            pv.PointList = new List<Point>();
            foreach (var p in PointList)
            {
                pv.PointList.Add(new Point(p.X, p.Y));
            }
            return pv;
        }

        protected override void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.BaseDispose();
                    imageSource_ = null;//不删可能会删掉资源文件
                }
                this.disposedValue = true;
            }
        }
        /// <summary>
        /// Renders encoded image bytes over the whole element and replaces whatever the visual
        /// held, since RenderOpen starts new content. A null array throws before anything is drawn.
        /// </summary>
        public void DrawingImgByte(byte[] ImgBytes)
        {
            if (ImgBytes == null)
            {
                throw new Exception("ImgByte is null");
            }
            BitmapImage ImgSource = new BitmapImage();
            ImgSource.BeginInit();
            ImgSource.StreamSource = new System.IO.MemoryStream(ImgBytes);
            ImgSource.EndInit();
            ImgSource.Freeze();
            using (DrawingContext dc = base.RenderOpen())
            {
                // The image is stretched to Width by Height from the element origin, whatever its
                // own size or aspect.
                Rect rect = new Rect(0, 0, Width, Height);
                dc.DrawImage(ImgSource, rect);
            }
            ImgSource = null;
        }

        #endregion 虚方法
    }

}
