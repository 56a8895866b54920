/*
 * Previews a freehand stroke painted with a tiled image. The constructor loads the image, builds a
 * brush that repeats it at its pixel size in absolute coordinates, and paints a round dab at the
 * first point into dv. Each AddPoint then adds a child visual holding one textured segment,
 * running from the last stored point to the new one. Because every segment uses the same absolute
 * tiling, the pattern lines up across segments.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 纹理预览绘制类
    /// </summary>
    public class PreviewTexture : PreviewDrawingVisual
    {
        #region 变量
        /// <summary>
        /// 绘制刷
        /// </summary>
        private readonly DrawingBrush TextureBrush = null;

        /// <summary>
        /// 绘制对象
        /// </summary>
        private ImageDrawing TextureDrawing= null;
        #endregion 变量
        #region 构造方法
        /// <summary>
        /// 纹理绘制预览构造方法
        /// </summary>
        /// <param name="p">坐标点</param>
        /// <param name="str">字符串路径</param>
        public PreviewTexture(Point p,string str) : base(p)
        {

            mypen = new System.Windows.Media.Pen(new SolidColorBrush(WinBoardPara.PenLineColor), WinBoardPara.PenTextureThickness) { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round };

            // The path string must be an absolute URI, otherwise the Uri constructor throws.
            Uri uriImage = new Uri(str, UriKind.Absolute);
            BitmapImage imgShow = new BitmapImage(uriImage);
            // One tile is exactly the image's pixel size, placed at the origin.
            Rect recShow = new Rect(0, 0, imgShow.PixelWidth, imgShow.PixelHeight);

            TextureDrawing = new ImageDrawing
            {
                ImageSource = imgShow
            };

            // With Tile mode and an absolute viewport, the image repeats across the whole
            // coordinate space. A shape filled with this brush therefore shows the part of the
            // pattern lying under it.
            TextureBrush = new DrawingBrush(TextureDrawing)
            {
                TileMode = System.Windows.Media.TileMode.Tile,
                Viewport = recShow,
                ViewportUnits = System.Windows.Media.BrushMappingMode.Absolute
            };

            

            DrawingContext dc = dv.RenderOpen();

            // This is a square as wide as the pen, centred on p. For example, p=(50,50) with
            // thickness 20 gives (40,40,20,20).
            Rect wkeRec = new Rect(p.X - mypen.Thickness / 2, p.Y - mypen.Thickness / 2, mypen.Thickness, mypen.Thickness);

            EllipseGeometry ellipseZGeometry = new EllipseGeometry(wkeRec);

            TextureDrawing.Rect = wkeRec;

            // The clip cuts the textured square down to a circle, which forms the opening dab.
            dc.PushClip(ellipseZGeometry);

            dc.DrawRectangle(TextureBrush, null, wkeRec);

            dc.Pop();

            dc.Close();
            // Stored so that the first AddPoint has a segment start from PointList.Last().
            PointList.Add(p);
        }
        #endregion 构造方法
        #region 方法
        /// <summary>
        /// 添加路径点
        /// </summary>
        /// <param name="p">点</param>
        /// <param name="LastOne">是否为最后</param>
        public override void AddPoint(Point p, bool LastOne = false)
        {

            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext sc = sg.Open())
            {
                // The segment starts at the previous point, so AddPoint has to run before p itself
                // is appended below.
                sc.BeginFigure(PointList.Last(), false, false);
                sc.LineTo(p, true, true);
            }
            // The pen's round caps make consecutive segments overlap at their shared points, so
            // the stroke shows no gaps.
            PathGeometry pg = sg.GetWidenedPathGeometry(mypen);

            DrawingVisual dv2 = new DrawingVisual();
            DrawingContext dc = dv2.RenderOpen();
            dc.PushClip(pg);
            // Filling the segment's bounding box and clipping it to the widened outline paints
            // only the stroke's area with the texture.
            dc.DrawRectangle(TextureBrush, null, pg.Bounds);
            dc.Pop();
            dc.Close();
            // Each segment stays as its own child visual. Earlier segments are never redrawn.
            this.Children.Add(dv2);
            PointList.Add(p);

        }

        #endregion 方法
    }





}
