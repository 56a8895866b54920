/*
 * Shows a live preview of a stroke painted with an image texture. The constructor loads the image
 * from the absolute URI str and builds a brush that tiles it at pixel size. It then paints a round
 * dab of pen thickness at the first point into dv. Each AddPoint adds a separate child
 * DrawingVisual covering the segment from the last recorded point to the new one. PointList's last
 * element is therefore always the start of the next segment.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 画图形时，给予图片提示
    /// </summary>
    public class PreviewTexture : PreviewDrawingVisual
    {
        /// <summary>
        /// Shared by the first dab and every segment.
        /// </summary>
        private readonly DrawingBrush TextureBrush;
        private ImageDrawing TextureDrawing;

        public PreviewTexture(Point p, string str) : base(p)
        {
            mypen = new Pen(new SolidColorBrush(WinBoardPara.PenLineColor), WinBoardPara.PenTextureThickness)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round
            };
            // UriKind.Absolute makes a relative path throw here, before anything is drawn.
            BitmapImage imageSource = new BitmapImage(new Uri(str, UriKind.Absolute));
            // Tile size in absolute units equals the image's pixel size, e.g. a 64×32 image
            // repeats every 64 by 32 units.
            Rect textureRec = new Rect(0.0, 0.0, imageSource.PixelWidth, imageSource.PixelHeight);

            TextureDrawing = new ImageDrawing
            {
                ImageSource = imageSource
            };
            TextureBrush = new DrawingBrush
            {
                Drawing = TextureDrawing,
                TileMode = TileMode.Tile,
                Viewport = textureRec,
                ViewportUnits = BrushMappingMode.Absolute
            };
            using (DrawingContext dc = dv.RenderOpen())
            {
                // A square of side Thickness centred on p, e.g. thickness 20 at (100,100) gives
                // Rect(90,90,20,20).
                var re = new Rect(p.X - mypen.Thickness / 2, p.Y - mypen.Thickness / 2, mypen.Thickness, mypen.Thickness);
                //绘制
                var eg = new EllipseGeometry(re);
                TextureDrawing.Rect = re;
                // 在该参数中指定的区域，图像的内容。
                dc.PushClip(eg);
                // The square is filled with the texture, and the pushed ellipse clip makes the
                // visible dab round.
                dc.DrawRectangle(TextureBrush, null, re);
                dc.Pop();
            }
            // Recorded last, so the first AddPoint starts its segment at this point.
            PointList.Add(p);
        }


        /// <summary>
        /// 添加坐标点
        /// </summary>
        /// <param name="p"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            StreamGeometry lineElementPath = new StreamGeometry();
            using (StreamGeometryContext lineElementPathCtx = lineElementPath.Open())
            {
                // PointList is never empty here because the constructor adds the first point.
                lineElementPathCtx.BeginFigure(PointList.Last(), false, false);
                lineElementPathCtx.LineTo(p, true, true);
            }
            // Widening with round caps makes consecutive segments overlap into a continuous
            // stroke.
            PathGeometry pathData = lineElementPath.GetWidenedPathGeometry(mypen);
            // Each segment gets its own child visual, so earlier segments stay on screen while the
            // number of children grows with every point.
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                dc.PushClip(pathData);
                // The whole bounds rectangle is filled, and the clip trims it to the widened
                // segment's shape.
                dc.DrawRectangle(TextureBrush, null, pathData.Bounds);
                dc.Pop();
            }
            this.Children.Add(drawingVisual);
            PointList.Add(p);
        }
    }
}
