/*
 * Previews a round point eraser. Each move sweeps the eraser width from the previous point to p
 * and records every element whose bounds meet the sweep, with a helper call at p for each newly
 * added element. It masks the swept band with the board background and redraws a circle outline at
 * the pointer. EraserPath keeps the union of all sweeps in WriteBoard-relative coordinates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewPointEraser : PreviewDrawingVisual
    {
        /// <summary> 输入设备
        /// </summary>
        private InputDevice InputDevice { get; set; }
        /// <summary> Inkcanvas对象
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

        /// <summary> 橡皮擦路径宽度
        /// </summary>
        public List<double> EraserWidth = new List<double>();

        /// <summary> 橡皮擦图形
        /// </summary>
        public Pen EraserPen;

        public PreviewPointEraser(Point point, double thickness, InputDevice inputdevice = null, RalnebexInkCanvas inkCanvas = null)
            : base(point)
        {
            InkCanvas = inkCanvas;
            // An image background has no single color to contrast with, so the outline is gray.
            if (InkCanvas.Background.GetType() == typeof(ImageBrush))
                mypen = new Pen(Brushes.Gray, 2d);
            else
            {
                var br = (SolidColorBrush)InkCanvas.Background;
                Color c = br.Color;
                // Each channel is inverted and pushed up by 30 when within 30 of the original. For
                // example, 128 becomes 157.
                byte r = (byte)(255 -c.R),g=(byte)(255- c.G), b=(byte)(255- c.B);
                if (System.Math.Abs(r - c.R) < 30) r += 30;
                if (System.Math.Abs(g - c.G) < 30) g += 30;
                if (System.Math.Abs(b - c.B) < 30) b += 30;
                var br2 = new SolidColorBrush(Color.FromRgb(r, g, b));
                mypen = new Pen(br2, 2d);
            }
            EraserPath = new PathGeometry();
            Children.Add(new DrawingVisual());
            EraserPen = new Pen
            {
                Thickness = WinBoardPara.EraserThickness,
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round
            };
            // The last entry sets the eraser width on every move and replaces the initial
            // EraserThickness.
            EraserWidth.Add(thickness);
            InputDevice = inputdevice;
            // The first sweep has zero length, which marks the start point and shows the outline.
            AddPoint(point, false);
        }
        public override void AddPoint(Point p, bool LastOne = false)
        {
            EraserPen.Thickness = EraserWidth.Last();

            var newsg = new StreamGeometry();//擦除路線
            var newsg2 = new StreamGeometry();//笔迹路线

            // This copy stays in canvas coordinates and is used to clip the mask drawn here.
            using (StreamGeometryContext sgc = newsg2.Open())//笔迹路线
            {
                sgc.BeginFigure(PointList.Last(), false, false);
                sgc.LineTo(p, true, true);
            }

            // This copy is shifted by the WriteBoard's Left and Top and is used for hit testing
            // and for EraserPath.
            using (StreamGeometryContext sgc = newsg.Open())
            {
                sgc.BeginFigure(new Point(PointList.Last().X - InkCanvas.WriteBoard.Left, PointList.Last().Y - InkCanvas.WriteBoard.Top), false, false);
                sgc.LineTo(new Point(p.X - InkCanvas.WriteBoard.Left, p.Y - InkCanvas.WriteBoard.Top), true, true);
            }
            PathGeometry newpgt2 = newsg.GetWidenedPathGeometry(EraserPen);
            PathGeometry newpgt = newsg2.GetWidenedPathGeometry(EraserPen);

            //开始擦除
            List<object> cc = InkCanvas.WriteBoard.InkElement.Children.Cast<object>()
                .Where(r =>  (r.GetType().BaseType == typeof(BaseElement) && (r as BaseElement).Rect.IntersectsWith(newpgt2.Bounds))    //此元素是否出现在橡皮擦路线上
                    &&!this.EraserBEList.Contains(r as BaseElement)).ToList();                                           //此元素是否未被删除
            foreach (BaseElement element in cc)
            {
                if (!EraserBEList.Contains(element)){
                    EraserBEList.Add(element as BaseElement);
                    ScrumblesHelper.AddPiece(p, (element as BaseElement).PenColor, (element as BaseElement).PenThickness);
                }
            }

            var rmdvPens = new DrawingVisual();//reordered mask DV Pen start
            using (var dc = rmdvPens.RenderOpen())
            {
                dc.PushClip(newpgt);
                dc.DrawRectangle(InkCanvas.BordBG, null, new Rect(0, 0, InkCanvas.ActualWidth, InkCanvas.ActualHeight));
                dc.Pop();
            }
            // Each mask patch goes in two places from the end, so the last two children stay above
            // all patches.
            Children.Insert(Children.Count - 2, rmdvPens);//end
            PointList.Add(p);

            using (var dc = dv.RenderOpen())
            {
                // Re-rendering replaces the previous circle, whose diameter equals the eraser
                // width.
                dc.DrawEllipse(null, mypen, p, EraserWidth.Last() / 2, EraserWidth.Last() / 2);
            }

            EraserPath = Geometry.Combine(EraserPath, newpgt2, GeometryCombineMode.Union, null);//线路记录

            // In teaching mode every move also reports the input device to the WriteBoard.
            if (AppConfigHelper.Config.IsTeaching)
            {
                InkCanvas.WriteBoard.EraserTeachingEventHandler(InputDevice);
            }
        }
    }
}
