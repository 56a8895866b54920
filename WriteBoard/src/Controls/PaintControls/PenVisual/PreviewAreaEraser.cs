/*
 * Previews a rectangular area eraser spanning the first point and the current pointer. Each move
 * rebuilds EraserBEList from the elements the rectangle hits and redraws one visual with the
 * rectangle's outline and a fill of the board background that hides the ink inside. Callers read
 * EraserBEList to learn what the area covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewAreaEraser : PreviewDrawingVisual
    {
        /// <summary>
        /// Inkcanvas对象
        /// </summary>
        private RalnebexInkCanvas InkCanvas { get; set; }

        /// <summary>
        /// 被橡皮擦過的元素
        /// </summary>
        public List<BaseElement> EraserBEList = new List<BaseElement>();

        public PreviewAreaEraser(Point point,RalnebexInkCanvas inkCanvas)
            : base(point)
        {
            InkCanvas = inkCanvas;
            // An image background has no single color to invert, so a gray outline is used
            // instead.
            if (InkCanvas.Background.GetType() == typeof(ImageBrush))
                mypen = new Pen(Brushes.Gray, 2d);
            else
            {
                var br = (SolidColorBrush)InkCanvas.Background;
                Color c = br.Color;
                // Channels are inverted and nudged by 30 when too close to the original. For
                // example, 128 becomes 127 and then 157.
                byte r = (byte)(255 - c.R), g = (byte)(255 - c.G), b = (byte)(255 - c.B);
                if (System.Math.Abs(r - c.R) < 30) r += 30;
                if (System.Math.Abs(g - c.G) < 30) g += 30;
                if (System.Math.Abs(b - c.B) < 30) b += 30;
                var br2 = new SolidColorBrush(Color.FromRgb(r, g, b));
                mypen = new Pen(br2, 2d);
            }
            // The first call yields a zero-size rectangle at the start point.
            this.AddPoint(point, false);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            // PointList.First() is always the drag start, so the rectangle spans the start point
            // and p in any drag direction. For example, start (100,50) and p (40,80) give lt
            // (40,50) and the rectangle (40,50,60,30).
            Point lt = PointList.First(), rb=new Point();
            lt.X = lt.X > p.X ? p.X : lt.X;
            lt.Y = lt.Y > p.Y ? p.Y : lt.Y;
            rb.X = lt.X > p.X ? lt.X : p.X;
            rb.Y = lt.Y > p.Y ? lt.Y : p.Y;
            Rect allr = new Rect(lt.X, lt.Y, Math.Abs(p.X - PointList[0].X), Math.Abs(p.Y - PointList[0].Y));

            // The hit-test rectangle is shifted by the WriteBoard's Left and Top into the
            // coordinates the elements are tested in, while allr stays in canvas coordinates for
            // drawing.
            var rg = new RectangleGeometry(new Rect(lt.X - InkCanvas.WriteBoard.Left, lt.Y - InkCanvas.WriteBoard.Top, Math.Abs(p.X - PointList[0].X),Math.Abs(p.Y - PointList[0].Y)));
            //开始擦除
            EraserBEList.Clear();
            foreach (var element in InkCanvas.WriteBoard.InkElement.Children)
            {
                if (element.GetType().BaseType == typeof (BaseElement))
                {
                    var be = (BaseElement)element;
                    // The list is rebuilt on each move, so it holds only elements hit by the
                    // current rectangle.
                    if (!EraserBEList.Contains(be))
                    {
                        if (be.HitTest(rg))
                            EraserBEList.Add(be); 
                    }
                }
            }

            // Rendering into the same visual replaces the previous frame, so shrinking the drag
            // also shrinks the preview.
            using (var dc = dv.RenderOpen())
            {
                dc.DrawRectangle(null, mypen, allr);
                //用方块擦出笔迹
                dc.PushClip(new RectangleGeometry(allr));
                // Filling the whole canvas with BordBG under a clip to allr covers only the ink
                // inside the rectangle.
                dc.DrawRectangle(InkCanvas.BordBG, null, new Rect(0, 0, InkCanvas.ActualWidth, InkCanvas.ActualHeight));
                dc.Pop();
            }
            this.PointList.Add(p);
        }
    }
}
