/*
 * Holds a finished textured stroke as a board element. The constructor loads the image, copies the
 * points, builds the stroke outline, and shifts it so the element's local origin sits at (MoveX,
 * MoveY). It then sets up a brush that tiles the image at its pixel size. Draw fills the stored
 * outline with that brush. GetProperty snapshots the state, including the image path and the raw
 * points, and Dispose drops the image, brush and geometry references.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using WriteBoard.Common;
using WriteBoard.Common.Utility;
using WriteBoard.Model;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 纹理绘制类
    /// </summary>
    public class TextureElement : BaseElement
    {
        #region 变量
        /// <summary>
        /// 图片文件
        /// </summary>
        private readonly string imageFile_;

        /// <summary>
        /// 图像对象
        /// </summary>
        private BitmapImage bitmapImage;

        /// <summary>
        /// 绘制图像对象
        /// </summary>
        private ImageDrawing imgDrawing;

        /// <summary>
        /// 纹理
        /// </summary>
        private Rect textureRec;

        /// <summary>
        /// 绘制对象
        /// </summary>
        private DrawingBrush drawingBrush;

        /// <summary>
        /// 流几何
        /// </summary>
        private StreamGeometry streamGeometry;

        /// <summary>
        /// 图形绘制路径对象
        /// </summary>
        private PathGeometry drawGeometry;
        #endregion 变量
        #region 构造方法
        /// <summary>
        /// 资源释放
        /// </summary>
        /// <param name="disposing">释放</param>
        protected override void Dispose(bool disposing)
        {
            // disposedValue ensures the cleanup runs at most once, even if Dispose is called
            // repeatedly.
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();

                    bitmapImage = null;
                    imgDrawing = null;
                    drawingBrush = null;
                    // The stream geometry is emptied before its reference is dropped.
                    streamGeometry?.Clear();
                    streamGeometry = null;
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// 纹理绘制构造方法
        /// </summary>
        /// <param name="_width">宽度</param>
        /// <param name="_filePath">文件路径</param>
        /// <param name="l">路径点集合</param>
        /// <param name="_clip">剪贴区域</param>
        public TextureElement(double _width, string _filePath,List<Point> l,string _clip)
        {
            PenThickness = _width;
            imageFile_ = _filePath;
            // _filePath must be an absolute URI, otherwise the Uri constructor throws.
            Uri uriImage = new Uri(imageFile_, UriKind.Absolute);
            bitmapImage = new BitmapImage(uriImage);
            textureRec = new Rect(0, 0, bitmapImage.PixelWidth, bitmapImage.PixelHeight);
            PointList = new List<Point>();
            // l must hold at least one point; First throws on an empty list.
            Point StartPoint = l.First();
            // The offsets are zeroed before copying, so PointList keeps the coordinates of l
            // unchanged. The real offsets are worked out below.
            this.MoveX = 0;
            this.MoveY = 0;
            foreach (var e in l) this.PointList.Add(new Point(e.X - this.MoveX, e.Y - this.MoveY));

            
            imgDrawing = new ImageDrawing
            {
                ImageSource = bitmapImage
            };
            mypen = new Pen(null, _width) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };

                streamGeometry = new StreamGeometry();
            // The figure begins at the first point and then draws a line to every point, including
            // the first one, which makes its opening segment zero-length.
            using (StreamGeometryContext ctx = streamGeometry.Open())
            {
                ctx.BeginFigure(
                    PointList[0], false, false);
                foreach (var v in PointList)
                {
                    ctx.LineTo(v, true, true);
                }
            }

            PathGeometry pathGeometry = streamGeometry.GetWidenedPathGeometry(mypen);
            Rect r = pathGeometry.Bounds;

            // The widened bounds already include half the pen. Subtracting another half pen leaves
            // a margin. For example, a stroke from (100,100) to (200,100) with thickness 10 has
            // bounds (95,95,110,10), which gives MoveX = MoveY = 90, Width 120 and Height 20.
            MoveX = r.Left - PenThickness / 2;

            MoveY = r.Top - PenThickness / 2;

            Height = r.Height + PenThickness;

            Width = r.Width + PenThickness;

            pathGeometry.Transform = new TranslateTransform(0-MoveX, 0-MoveY);
            // The union bakes the translation into a new PathGeometry, giving an outline in local
            // coordinates. In the example above it spans (5,5) to (115,15).
            this.drawGeometry = Geometry.Combine(pathGeometry, new PathGeometry(), GeometryCombineMode.Union, null);


            if (_clip == "")
            {
                // With no clip string, the clip is the same shifted outline as the drawn stroke.
                PathGeometryClip =  Geometry.Combine(pathGeometry, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }

            // This is a pen-sized square at the first point, in local coordinates.
            imgDrawing.Rect = new Rect(StartPoint.X - MoveX, StartPoint.Y-MoveY, PenThickness, PenThickness);

            // As in the preview, the image repeats at its pixel size in absolute coordinates, here
            // measured in the element's local space.
            drawingBrush = new DrawingBrush(imgDrawing)
            {
                TileMode = TileMode.Tile,
                Viewport = textureRec,
                ViewportUnits = BrushMappingMode.Absolute
            };
            // This replaces the earlier Width and Height with the clip's right and bottom edges.
            // In the example, the bounds (5,5,110,10) give a Width of 115 and a Height of 15.
            this.Width = this.PathGeometryClip.Bounds.Width + this.PathGeometryClip.Bounds.Left;
            this.Height = this.PathGeometryClip.Bounds.Height + this.PathGeometryClip.Bounds.Top;
        }
        #endregion 构造方法
        #region 方法
        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="dc">绘制几何</param>
        public override void Draw(DrawingContext dc)
        {
            // There is no pen, so only the outline's area is painted, showing the tiled texture.
            dc.DrawGeometry(drawingBrush, null, drawGeometry);

        }


        /// <summary>
        /// 获取属性
        /// </summary>
        /// <returns>可视属性</returns>
        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualTexture r = new PropertyVisualTexture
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
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,  //斜放
                ZIndex = Zindex,
            };
            // The points are copied into a new list, so later edits to this element do not alter
            // the snapshot. They are the unshifted input coordinates, while MoveX and MoveY carry
            // the offset.
            r.PointList = new List<Point>();
            foreach (var e in this.PointList)
            {
                r.PointList.Add(new Point(e.X , e.Y ));
            }

            return r;

        }
        #endregion 方法
    }
}
