/*
 * Builds a stroke stamped from a bitmap: the constructor takes the bitmap bytes and the raw input
 * points, shifts the points into a padded local box, and GetPath lays copies of the bitmap along
 * the path. GetPath also sets PathGeometryClip. It is either the widened outline of the point path
 * or a clip string parsed back from a saved element. Draw replays the stamps, and HitTest checks
 * selection shapes against the clip outline. GetProperty writes the points, bytes and clip out in
 * a form the constructor can read back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common;
using WriteBoard.Common.SubjectTools;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class BrushElement : BaseElement
    {
        /// <summary>
        /// Private copy of the encoded stamp image; GetProperty hands out a further copy, and
        /// Dispose drops the reference.
        /// </summary>
        private byte[] brushData;
        private StreamGeometry streamGeometry;
        private BitmapImage bitmapImage;
        /// <summary>
        /// Holds one ImageDrawing per stamp. GetPath fills it during construction and Draw only
        /// replays it.
        /// </summary>
        private DrawingGroup drawingGroup = new DrawingGroup();
        public double ScaleValue = 1;

        public BrushElement(double _width, byte[] bytes, List<Point> l, string _clip)
        {
            PenThickness = _width;
            if (bytes == null || bytes.Length == 0)
                throw new Exception("No Image Data");
            // Copied byte by byte so later writes to the caller's array cannot change the stored
            // image.
            brushData = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
                brushData[i] = bytes[i];
            PointList = new List<Point>();
            var xlist = new List<double>();
            var ylist = new List<double>();
            foreach (var point in l)
            {
                xlist.Add(point.X);
                ylist.Add(point.Y);
            }
            // The box is padded by 0.75 × PenThickness on each side. With points (10,20) and
            // (30,25) and thickness 4, the padding is 3, giving MoveX 7, MoveY 17, Width 26 and
            // Height 11. An empty point list makes Min throw here.
            var minXValue = xlist.Min() - PenThickness * 0.75;
            var maxXValue = xlist.Max() + PenThickness * 0.75;
            var minYValue = ylist.Min() - PenThickness * 0.75;
            var maxYValue = ylist.Max() + PenThickness * 0.75;
            MoveX = minXValue;
            MoveY = minYValue;
            Width = maxXValue - minXValue;
            Height = maxYValue - minYValue;
            // Points are stored relative to the padded box, so the example points become (3,3) and
            // (23,8); all later geometry is in these local coordinates.
            foreach (var point in l) PointList.Add(new Point(point.X - minXValue, point.Y - minYValue));
            bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // The stream wraps the private copy. Freezing after EndInit makes the image read-only,
            // so every stamp can share it.
            bitmapImage.StreamSource = new MemoryStream(brushData);
            bitmapImage.EndInit();
            bitmapImage.Freeze();
            // Twice the brush width. It is used only to widen the point path into the clip
            // outline, and its round caps round off the outline's ends.
            mypen = new Pen { EndLineCap = PenLineCap.Round, StartLineCap = PenLineCap.Round, Thickness = _width * 2 };
            mypen.Freeze();
            streamGeometry = new StreamGeometry();
            GetPath(_clip);
        }

        private void GetPath(string clip)
        {
            // Only an empty string takes the widening branch; any other value is treated as saved
            // path markup.
            if (clip == "")
            {
                using (var ctx = streamGeometry.Open())
                {
                    // PointList[0] exists here because the constructor has already thrown on an
                    // empty point list.
                    ctx.BeginFigure(PointList[0], false /* is filled */, false /* is closed */); // 起始
                    foreach (var point in PointList)
                    {
                        ctx.LineTo(point, true /* is stroked */, true /* is smooth join */); // 线段
                    }
                }
                PathGeometryClip = streamGeometry.GetWidenedPathGeometry(mypen);
            }
            else
            {
                //路径点集合转换成PathGeometry对象 
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }

            // Width bounds for stamps: a2 is the widest (1.5 × thickness) and b2 the floor (0.5 ×
            // thickness). With thickness 10 they are 15 and 5.
            double a2 = PenThickness * 1.5;
            double b2 = PenThickness * 0.5;
            double currentWidth = 0;
            Point preP1, preP2;
            preP1 = preP2 = new Point();
            double lastDis = 1; //开头用
            int drawPointIndex = 1;//第几个点
            foreach (var point in PointList)
            {
                // The first point gets a single stamp exactly PenThickness wide, centred on the
                // point.
                if (drawPointIndex == 1)
                {
                    //第一个点
                    drawingGroup.Children.Add(new ImageDrawing(bitmapImage, new Rect(point.X - PenThickness / 2, point.Y - PenThickness / 2, PenThickness, PenThickness)));
                }
                else if (drawPointIndex == 2)
                {
                    //上一个点
                    preP1 = PointList.First();
                    //当前点
                    preP2 = point;
                    //距离
                    lastDis = MyMath.GetDistance(preP1, preP2);
                    double w;
                    // Faster strokes (longer gaps) give thinner stamps, down to b2. With a2 = 15,
                    // b2 = 5 and a gap of 4, w = 11, and the averaging below gives (11 + 15) / 2 =
                    // 13.
                    if ((a2 - lastDis) < b2)
                    {
                        w = b2;
                    }
                    else
                    {
                        w = a2 - lastDis;
                    }
                    //使宽度均值化
                    w = (w + a2) / 2;
                    //取得两点之间的x，y的单位间隔
                    double intervalx = (preP2.X - preP1.X) / lastDis;
                    double intervaly = (preP2.Y - preP1.Y) / lastDis;
                    double k = 0;
                    // One stamp per unit of distance at k = 0, 1, 2… while k < lastDis. A gap of
                    // 2.5 stamps at offsets 0, 1 and 2, and the end point is left for the next
                    // segment's k = 0 stamp. A zero gap draws nothing.
                    while (k < lastDis)
                    {
                        try
                        {
                            drawingGroup.Children.Add(new ImageDrawing(bitmapImage, new Rect(preP1.X + intervalx * k - w / 2, preP1.Y + intervaly * k - w / 2, w, w)));
                        }
                        catch (Exception ex)
                        {
                            Debug.Print(ex.Message + ex.StackTrace);
                        }
                        k++;
                    }

                    // Truncated to a whole number; the next segment tapers from this value.
                    currentWidth = (int)w;
                }
                else
                {
                    //前前一个点
                    Point prepreP1;
                    // drawPointIndex is one-based, so index − 2 is the previous point and index −
                    // 3 the one before it. For the third point, prepreP1 and preP are both
                    // PointList[0], so preT is 0.
                    if (drawPointIndex == 3)
                    {
                        prepreP1 = PointList[drawPointIndex - 3];
                    }
                    else
                    {
                        prepreP1 = PointList[drawPointIndex - 4];
                    }
                    //前一个点
                    Point preP = PointList[drawPointIndex - 3];
                    //当前点之前的点
                    Point preP0 = PointList[drawPointIndex - 2];
                    //当前点
                    Point p = point;
                    //前前一个点与前一个点的距离
                    double preT = MyMath.GetDistance(prepreP1, preP);
                    //前一个点与当前点之前的点的距离
                    double preT0 = MyMath.GetDistance(preP, preP0);
                    //当前点之前的点与当前点的距离
                    double currentT = MyMath.GetDistance(preP0, p);
                    //当前距离与上一次距离的比
                    double lastRatio = 0.85;
                    double w1, w, w0;
                    //判断是否出现宽度为负值，将其设置为0.5
                    if ((a2 - preT * lastRatio) < b2) { w1 = b2; } else { w1 = a2 - preT * lastRatio; }
                    if ((a2 - preT0 * lastRatio) < b2) { w = b2; } else { w = a2 - preT0 * lastRatio; }
                    if ((a2 - currentT * lastRatio) < b2) { w0 = b2; } else { w0 = a2 - currentT * lastRatio; }
                    preP1 = preP0;
                    preP2 = p;
                    //前一个点与当前点之前的点的距离
                    lastDis = currentT;
                    //当前点与前一个点的宽度的混合
                    w = w1 * 0.28 + w * 0.32 + w0 * 0.3;
                    //缓存当前点与前一个点宽度的混合的值
                    double lastW = currentWidth;
                    //final模拟墨迹，上一个点与当前点之前的点宽度为一致
                    if (drawPointIndex == 2) lastW = (w + lastW) / 2;
                    // Per-unit change that tapers the stamps linearly from the previous segment's
                    // width to the new one. With a previous width of 13, a target of 10 and a gap
                    // of 3, the step is −1.
                    double deltaW = (w - lastW) / lastDis;

                    //取得两点之间的x，y的单位间隔
                    double intervalx = (preP2.X - preP1.X) / lastDis;
                    double intervaly = (preP2.Y - preP1.Y) / lastDis;

                    // Same unit stepping as the second point, but each stamp's size follows the
                    // taper. The last stamp is one step short of w, and that value is what gets
                    // stored.
                    for (double k = 0; k < lastDis; k++)
                    {
                        w = lastW + k * deltaW;
                        drawingGroup.Children.Add(new ImageDrawing(bitmapImage, new Rect(preP1.X + intervalx * k - w / 2, preP1.Y + intervaly * k - w / 2, w, w)));
                    }
                    currentWidth = (int)w;

                }
                drawPointIndex++;
            }
        }
        public override void Draw(DrawingContext drawingContext)
        {
            // Replays the stamps built once in GetPath; nothing is recomputed per draw.
            drawingContext.DrawDrawing(drawingGroup);
        }
        public override PropertyVisualBase GetProperty()
        {
            // Clip is written with the fixed en-GB culture so its decimal separator does not
            // depend on the user's culture, and the constructor's parse can read it back.
            PropertyVisualBrush propertyBrush = new PropertyVisualBrush
            {
                ID = Id,
                IsLocked = IsLocked,
                Selected = IsSelected,
                Angle = Angle,
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                penThickness = PenThickness,
                TopMost = TopMost,
                ZIndex = Zindex
            };
            // Points are copied one by one so the snapshot does not share the element's list.
            propertyBrush.PointList = new List<Point>();
            foreach (Point p in PointList)
            {
                propertyBrush.PointList.Add(new Point(p.X, p.Y));
            }
            // The snapshot gets its own byte array, so changes to it leave this element's image
            // alone.
            propertyBrush.brushData = new byte[brushData.Length];
            for (int j = 0; j < brushData.Length; j++)
                propertyBrush.brushData[j] = brushData[j];
            return propertyBrush;
        }
        public override bool HitTest(Geometry geometry)
        {
            // Locked elements are never reported as hit.
            if (IsLocked) return false;
            var ologralGeometry = new RectangleGeometry(new Rect(MoveX, MoveY, Width, Height));
            // The selection shape is first cut to the element's box, then the transform moves the
            // result into local coordinates to match PathGeometryClip.
            var curGeometry = Geometry.Combine(geometry, ologralGeometry, GeometryCombineMode.Intersect, new TranslateTransform(-MoveX, -MoveY));
            HitTestParameters hitTestParameters = new GeometryHitTestParameters(curGeometry);
            // It counts as a hit when the shape overlaps the clip outline, not just the box; an
            // empty intersection has empty bounds.
            var wideGeometry = Geometry.Combine((Geometry)PathGeometryClip, curGeometry, GeometryCombineMode.Intersect, null);
            if (wideGeometry.Bounds.IsEmpty)
            {
                return false;
            }
            return true;
        }
        protected override void BaseDispose()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // disposedValue makes repeat calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                    // Clearing empties the geometry's content before the reference is dropped.
                    if (streamGeometry != null) streamGeometry.Clear();
                    streamGeometry = null;
                    brushData = null;
                }

                disposedValue = true;
            }
        }
    }
}
