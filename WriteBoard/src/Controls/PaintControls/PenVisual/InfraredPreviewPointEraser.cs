/*
 * Previews a rectangular point eraser as the pointer moves. Each move sweeps a rectangle-tipped
 * stroke from the previous point and adds every element whose bounds touch that sweep to
 * EraserBEList. It then paints the sweep over with the background of the first canvas in the ink
 * canvas's parent grid, so the ink looks erased, and redraws a rectangular outline at the pointer.
 * EraserPath keeps the union of all sweeps; nothing is removed from the board here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class InfraredPreviewPointEraser : PreviewDrawingVisual
    {
        /// <summary>
        /// 输入设备
        /// </summary>
        private InputDevice InputDevice { get; set; }
        /// <summary>
        /// Inkcanvas对象
        /// </summary>
        private RalnebexInkCanvas InkCanvas { get; set; }

        /// <summary>
        /// 橡皮擦路线(可避免擦除之后调用inkcanvas的開銷)
        /// </summary>
        public PathGeometry EraserPath;

        /// <summary>
        /// 被橡皮擦過的元素
        /// </summary>
        public List<BaseElement> EraserBEList = new List<BaseElement>();

        /// <summary>
        /// 橡皮擦路径宽度
        /// </summary>
        public List<Rect> EraserWidth = new List<Rect>();

        public DrawingBrush DrawingBrush;

        public InfraredPreviewPointEraser(Point point,double width,double height, InputDevice inputdevice = null, RalnebexInkCanvas inkCanvas = null)
            : base(point)
        {
            InkCanvas = inkCanvas;
            // An image background has no single color to contrast with, so the outline falls back
            // to gray.
            if (InkCanvas.Background.GetType()==typeof(ImageBrush))
                mypen = new Pen(Brushes.Gray, 2d);
            else
            {
                var br = (SolidColorBrush)((InkCanvas.Parent as Grid).Children[0] as Canvas).Background;
                var c = br.Color;
                // Each channel is inverted, and a channel whose inverse lands within 30 of the
                // original is pushed up by 30. For example, 128 becomes 127 and then 157, while a
                // white background gives a black outline.
                byte r = (byte)(255 - c.R), g = (byte)(255 - c.G), b = (byte)(255 - c.B);
                if (System.Math.Abs(r - c.R) < 30) r += 30;
                if (System.Math.Abs(g - c.G) < 30) g += 30;
                if (System.Math.Abs(b - c.B) < 30) b += 30;
                var br2 = new SolidColorBrush(Color.FromRgb(r, g, b));
                mypen = new Pen(br2, 2d);
            }
            EraserPath = new PathGeometry();
            Children.Add(new DrawingVisual());
            // Only the last entry is ever read, and only its Width and Height, which set the
            // eraser tip size.
            EraserWidth.Add(new Rect(point.X,point.Y,width,height));
            InputDevice = inputdevice;
            // Runs the first sweep at the start point so the outline and the first mask appear at
            // once. This needs PointList to already hold a point, because AddPoint reads
            // PointList.Last().
            AddPoint(point, false);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            // 擦除路线
            StylusPointCollection sps = new StylusPointCollection(new List<Point>{PointList.Last(),p});
            // A two-point stroke from the previous point to p with a rectangular tip gives the
            // exact area the eraser swept during this move.
            Stroke s = new Stroke(sps);
            s.DrawingAttributes.Width = EraserWidth.Last().Width;
            s.DrawingAttributes.Height = EraserWidth.Last().Height;
            s.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            s.DrawingAttributes.FitToCurve = true;
            Geometry ctPath=s.GetGeometry();
            ctPath.Freeze();
            // Matching is coarse: an element counts when its type derives directly from
            // BaseElement and its Rect overlaps the bounding box of the sweep, not the sweep's
            // exact shape.
            List<object> cc = InkCanvas.WriteBoard.InkElement.Children.Cast<object>().Where
                (
                    r => (r.GetType().BaseType == typeof (BaseElement) &&
                          (r as BaseElement).Rect.IntersectsWith(ctPath.Bounds) &&
                          !this.EraserBEList.Contains(r as BaseElement))).ToList();
            foreach (BaseElement element in cc)
            {
                if (!EraserBEList.Contains(element))
                {
                    EraserBEList.Add(element as BaseElement);
                }
            }

            var dv = new DrawingVisual();
            using (var dc = dv.RenderOpen())
            {
                dc.PushClip(ctPath);
                // The background fill is clipped to the sweep, so only the swept band is covered.
                dc.DrawRectangle((((InkCanvas.Parent as Grid).Children[0] as Canvas).Background), null, new Rect(0, 0, InkCanvas.ActualWidth, InkCanvas.ActualHeight));
                dc.Pop();
            }
            // Each mask patch goes in two places from the end, so the last two children stay drawn
            // above every patch.
            Children.Insert(Children.Count - 2, dv);
            PointList.Add(p);
            // RenderOpen replaces the earlier outline, so only the rectangle at the current
            // position is shown.
            using (var dc = this.dv.RenderOpen())
            {
                dc.DrawRectangle(null, mypen, new Rect(p.X - EraserWidth.Last().Width / 2,
                    p.Y - EraserWidth.Last().Height / 2, EraserWidth.Last().Width, EraserWidth.Last().Height));
            }
            EraserPath = Geometry.Combine(EraserPath, ctPath, GeometryCombineMode.Union, null);
        }
    }
}
