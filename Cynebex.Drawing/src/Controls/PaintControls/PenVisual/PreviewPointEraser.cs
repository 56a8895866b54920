/*
 * Draws the eraser previews shown while a pointer moves over the ink canvas. The point, infrared
 * and area erasers outline themselves with a pen in the inverted canvas background color, or gray
 * over an image background. Each class grows PointList and gathers the BaseElement children of
 * WriteBoard.InkElement it touches into EraserBEList. The round and infrared erasers cover each
 * swept band with a background brush, and the round one also clips the ink layer by the
 * accumulated path. PreviewAreaEraser tracks a rectangle from the first point, and
 * PreviewObjEraser leaves a red dashed trail.
 */
using IAWinFX.Controls;
using IAWinFX.Ink;
using Cynebex.Data.BLL;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// Round eraser: the swept area is painted over in the preview and cut out of the ink layer's
    /// clip.
    /// </summary>
    public class PreviewPointEraser : PreviewDrawingVisual
    {
        /// <summary>
        /// Union of all swept bands in WriteBoard coordinates, subtracted from InkElement.Clip
        /// after each move.
        /// </summary>
        public PathGeometry EraserPath;
        /// <summary>
        /// Its thickness is reset from EraserWidth at the top of every AddPoint, including the
        /// constructor's call, so the initial EraserThickness is overwritten before the first
        /// widening.
        /// </summary>
        public Pen EraserPen;

        private InputDevice InputDevice { get; set; }

        private RalnebexInkCanvas InkCanvas { get; set; }

        /// <summary>
        /// 存储已经被橡皮擦经过的BE
        /// </summary>
        public List<BaseElement> EraserBEList = new List<BaseElement>();
        /// <summary>
        /// 存储橡皮宽度
        /// </summary>
        public List<double> EraserWidth = new List<double>();
        public PreviewPointEraser(Point point, double thickness, InputDevice inputdevice = null, RalnebexInkCanvas inkCanvas = null) : base(point)
        {
            InkCanvas = inkCanvas;
            // Over an image background the outline is gray; otherwise the background is read as a
            // SolidColorBrush and each channel inverted.
            if (InkCanvas.Background.GetType() == typeof(ImageBrush))
            {
                mypen = new Pen(Brushes.Gray, 2);//笔
            }
            else
            {
                System.Windows.Media.Color backgroundColor = ((SolidColorBrush)InkCanvas.Background).Color;
                byte r = (byte)(255 - backgroundColor.R);
                byte g = (byte)(255 - backgroundColor.G);
                byte b = (byte)(255 - backgroundColor.B);
                // Mid-range channels barely change when inverted, so one within 30 of its inverse
                // is raised by 30. Example: R 128 inverts to 127, only 1 apart, so 157; R 200
                // gives 55 and is kept.
                if (Math.Abs(r - backgroundColor.R) < 30)
                {
                    r = (byte)(r + 30);
                }
                if (Math.Abs(g - backgroundColor.G) < 30)
                {
                    g = (byte)(g + 30);
                }
                if (Math.Abs(b - backgroundColor.B) < 30)
                {
                    b = (byte)(b + 30);
                }
                SolidColorBrush sbBrush = new SolidColorBrush(Color.FromRgb(r, g, b));
                mypen = new Pen(sbBrush, 2);
            }

            EraserPath = new PathGeometry();

            // Must exist before AddPoint, which inserts each band at Children.Count - 2, under the
            // last two children.
            Children.Add(new DrawingVisual());

            EraserPen = new Pen()
            {
                Thickness = WinBoardPara.EraserThickness,
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
            };

            // EraserWidth is filled before the first AddPoint, which reads EraserWidth.Last() and
            // draws the outline at the start point.
            EraserWidth.Add(thickness);
            InputDevice = inputdevice;
            AddPoint(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            EraserPen.Thickness = EraserWidth.Last();
            // path is the move in canvas coordinates for the preview; path2 is the same move
            // shifted by WriteBoard.Left/Top into ink-layer coordinates for hit testing and
            // clipping.
            var path = new StreamGeometry();
            var path2 = new StreamGeometry();
            using (StreamGeometryContext pathContext = path.Open())
            {
                pathContext.BeginFigure(PointList.Last(), false, false);
                pathContext.LineTo(p, true, true);
            }
            using (StreamGeometryContext pathContext = path2.Open())
            {
                pathContext.BeginFigure(new Point(PointList.Last().X - InkCanvas.WriteBoard.Left, PointList.Last().Y - InkCanvas.WriteBoard.Top), false, false);
                pathContext.LineTo(new Point(p.X - InkCanvas.WriteBoard.Left, p.Y - InkCanvas.WriteBoard.Top), true, true);
            }

            var newpgt2 = path2.GetWidenedPathGeometry(EraserPen);
            var pgt = path.GetWidenedPathGeometry(EraserPen);

            // Only children whose type derives directly from BaseElement are candidates, and their
            // Rect is compared with the band's bounding box, so elements the band itself misses
            // can be included.
            List<object> list = InkCanvas.WriteBoard.InkElement.Children.Cast<object>().Where(r => r.GetType().BaseType == typeof(BaseElement) && (r as BaseElement).Rect.IntersectsWith(newpgt2.Bounds)).ToList();
            foreach (object dr in list)
            {
                // Each element is recorded, and passed to ScrumblesHelper with the current point,
                // only on the move that first reaches it.
                if (!EraserBEList.Contains(dr as BaseElement))
                {
                    EraserBEList.Add(dr as BaseElement);
                    ScrumblesHelper.AddPiece(p, ((BaseElement)dr).PenColor, ((BaseElement)dr).PenThickness);
                }
            }
            // The board background, clipped to the band, covers the strokes under it in the
            // preview.
            DrawingVisual eraser = new DrawingVisual();
            using (DrawingContext dc = eraser.RenderOpen())
            {
                dc.PushClip(pgt);
                dc.DrawRectangle(InkCanvas.BordBG, null, new Rect(0, 0, InkCanvas.ActualWidth, InkCanvas.ActualHeight));
                dc.Pop();
            }
            this.Children.Insert(this.Children.Count - 2, eraser);

            PointList.Add(p);

            // RenderOpen replaces dv's content, so only one outline shows, at the latest point and
            // as wide as the current eraser.
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawEllipse(null, mypen, p, EraserWidth.Last() / 2, EraserWidth.Last() / 2);
            }
            EraserPath = PathGeometry.Combine(EraserPath, newpgt2, GeometryCombineMode.Union, null);
            if (!EraserPath.IsEmpty())
            {
                // With no clip yet the whole render area starts visible; subtracting the
                // accumulated path hides erased ink without removing any element.
                Geometry tempclip = InkCanvas.WriteBoard.InkElement.Clip;
                if (tempclip == null)
                    tempclip = new RectangleGeometry(new Rect(InkCanvas.WriteBoard.InkElement.RenderSize));
                tempclip = Geometry.Combine(tempclip, EraserPath, GeometryCombineMode.Exclude, null);
                InkCanvas.WriteBoard.InkElement.Clip = tempclip;
            }
        }
    }

    /// <summary>
    /// Rectangular-tip variant: its swept area comes from an ink Stroke in canvas coordinates and
    /// is covered with the background of the Canvas that is the first child of the ink canvas's
    /// parent Grid. The area is only accumulated in EraserPath; InkElement.Clip is left alone.
    /// </summary>
    public class InfraredPreviewPointEraser : PreviewDrawingVisual
    {
        public PathGeometry EraserPath;
        public DrawingBrush DrawingBrush;

        private InputDevice InputDevice { get; set; }

        private RalnebexInkCanvas InkCanvas { get; set; }

        /// <summary>
        /// 存储已经被橡皮擦经过的BE
        /// </summary>
        public List<BaseElement> EraserBEList = new List<BaseElement>();
        /// <summary>
        /// 存储橡皮宽高
        /// </summary>
        public List<Rect> EraserWidth = new List<Rect>();

        public InfraredPreviewPointEraser(Point point, double width, double height, InputDevice inputdevice = null, RalnebexInkCanvas inkCanvas = null) : base(point)
        {
            InkCanvas = inkCanvas;
            if (InkCanvas.Background.GetType() == typeof(ImageBrush))
            {
                mypen = new Pen(Brushes.Gray, 2);//笔
            }
            else
            {
                // Here the color comes from that first Canvas of the parent Grid, not from the ink
                // canvas; the same inversion and +30 rule follows.
                System.Windows.Media.Color backgroundColor = ((System.Windows.Media.SolidColorBrush)
                    ((System.Windows.Controls.Canvas)((System.Windows.Controls.Grid)inkCanvas.Parent).Children[0]).Background).Color;
                byte r = (byte)(255 - backgroundColor.R);
                byte g = (byte)(255 - backgroundColor.G);
                byte b = (byte)(255 - backgroundColor.B);
                if (Math.Abs(r - backgroundColor.R) < 30)
                {
                    r = (byte)(r + 30);
                }
                if (Math.Abs(g - backgroundColor.G) < 30)
                {
                    g = (byte)(g + 30);
                }
                if (Math.Abs(b - backgroundColor.B) < 30)
                {
                    b = (byte)(b + 30);
                }
                SolidColorBrush sbBrush = new SolidColorBrush(Color.FromRgb(r, g, b));
                mypen = new Pen(sbBrush, 2);
            }

            EraserPath = new PathGeometry();

            Children.Add(new DrawingVisual());

            EraserWidth.Add(new Rect(point.X, point.Y, width, height));
            InputDevice = inputdevice;
            AddPoint(point);
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            // A two-point stroke with a rectangular tip of the latest size yields the outline of
            // that rectangle dragged from the last point to p.
            Stroke st = new Stroke(new StylusPointCollection(new List<Point> { PointList.Last(), p }));
            st.DrawingAttributes.Width = EraserWidth.Last().Width;
            st.DrawingAttributes.Height = EraserWidth.Last().Height;
            st.DrawingAttributes.StylusTip = StylusTip.Rectangle;
            st.DrawingAttributes.FitToCurve = true;

            Geometry newpgt2 = st.GetGeometry();
            newpgt2.Freeze();

            // Same direct-subclass and bounding-box test as the round eraser, but in canvas
            // coordinates with no WriteBoard offset, and nothing goes to ScrumblesHelper.
            List<object> list = InkCanvas.WriteBoard.InkElement.Children.Cast<object>().Where(r => r.GetType().BaseType == typeof(BaseElement) && (r as BaseElement).Rect.IntersectsWith(newpgt2.Bounds)).ToList();
            foreach (object dr in list)
            {
                if (!EraserBEList.Contains(dr as BaseElement))
                {
                    EraserBEList.Add(dr as BaseElement);
                }
            }

            DrawingVisual eraser = new DrawingVisual();
            using (DrawingContext dc = eraser.RenderOpen())
            {
                dc.PushClip(newpgt2);
                dc.DrawRectangle(((System.Windows.Controls.Canvas)((System.Windows.Controls.Grid)InkCanvas.Parent).Children[0]).Background,
                    null, new Rect(0, 0, InkCanvas.ActualWidth, InkCanvas.ActualHeight));
                dc.Pop();
            }
            this.Children.Insert(this.Children.Count - 2, eraser);

            PointList.Add(p);

            using (DrawingContext dc = dv.RenderOpen())
            {
                // The outline rectangle is centered on p with the latest width and height.
                dc.DrawRectangle(null, mypen, new Rect(p.X - EraserWidth.Last().Width / 2, p.Y - EraserWidth.Last().Height / 2, EraserWidth.Last().Width, EraserWidth.Last().Height));
            }

            EraserPath = PathGeometry.Combine(EraserPath, newpgt2, GeometryCombineMode.Union, null);
        }
    }

    /// <summary>
    /// Rectangle eraser anchored at the first point: each move redraws one rectangle from the
    /// anchor to p and replaces EraserBEList with the elements it hits.
    /// </summary>
    public class PreviewAreaEraser : PreviewDrawingVisual
    {
        private RalnebexInkCanvas InkCanvas { get; set; }

        public List<BaseElement> EraserBEList = new List<BaseElement>();
        public PreviewAreaEraser(Point point, RalnebexInkCanvas inkCanvas) : base(point)
        {
            InkCanvas = inkCanvas;
            if (InkCanvas.Background.GetType() == typeof(ImageBrush))
            {
                mypen = new Pen(Brushes.Gray, 2);//笔
            }
            else
            {
                System.Windows.Media.Color backgroundColor = ((SolidColorBrush)InkCanvas.Background).Color;
                byte r = (byte)(255 - backgroundColor.R);
                byte g = (byte)(255 - backgroundColor.G);
                byte b = (byte)(255 - backgroundColor.B);
                if (Math.Abs(r - backgroundColor.R) < 30)
                {
                    r = (byte)(r + 30);
                }
                if (Math.Abs(g - backgroundColor.G) < 30)
                {
                    g = (byte)(g + 30);
                }
                if (Math.Abs(b - backgroundColor.B) < 30)
                {
                    b = (byte)(b + 30);
                }
                SolidColorBrush sbBrush = new SolidColorBrush(Color.FromRgb(r, g, b));
                mypen = new Pen(sbBrush, 2);
            }

            AddPoint(point);
        }


        public override void AddPoint(Point p, bool LastOne = false)
        {
            // start is a copy of the anchor PointList.First(), which stays first because later
            // points are only appended. Taking the smaller coordinate per axis makes it the
            // top-left corner. Example: anchor (100,50), p (40,80): start (40,50), size 60 x 30.
            var start = PointList.First();
            var end = new Point();

            start.X = start.X > p.X ? p.X : start.X;
            start.Y = start.Y > p.Y ? p.Y : start.Y;
            end.X = start.X > p.X ? start.X : p.X;
            end.Y = start.Y > p.Y ? start.Y : p.Y;

            // rect is in canvas coordinates for drawing; eraserArea is the same rectangle shifted
            // by WriteBoard.Left/Top for hit testing.
            Rect rect = new Rect(start.X, start.Y, Math.Abs(p.X - PointList[0].X), Math.Abs(p.Y - PointList[0].Y));

            RectangleGeometry eraserArea = new RectangleGeometry(new Rect(start.X - InkCanvas.WriteBoard.Left, start.Y - InkCanvas.WriteBoard.Top, Math.Abs(p.X - PointList[0].X), Math.Abs(p.Y - PointList[0].Y)));

            // The list is rebuilt on each move, so it holds only elements hit by the current
            // rectangle.
            EraserBEList.Clear();
            foreach (object obj in InkCanvas.WriteBoard.InkElement.Children)
            {
                // Only direct BaseElement subclasses are tested, each with its own HitTest against
                // the exact rectangle.
                if (obj.GetType().BaseType == typeof(BaseElement))
                {
                    var be = (BaseElement)obj;
                    if (!EraserBEList.Contains(be) && be.HitTest(eraserArea))
                    {
                        EraserBEList.Add(be);
                    }
                }
            }

            // dv is redrawn from scratch: the outline, then the board background clipped to the
            // rectangle, covering what lies inside.
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawRectangle(null, mypen, rect);

                dc.PushClip(new RectangleGeometry(rect));
                dc.DrawRectangle(InkCanvas.BordBG, null, new Rect(0, 0, InkCanvas.ActualWidth, InkCanvas.ActualHeight));
                dc.Pop();
            }
            PointList.Add(p);
        }
    }

    /// <summary>
    /// Object eraser: leaves a red dashed trail and collects every element its path touches,
    /// keeping them across moves.
    /// </summary>
    public class PreviewObjEraser : PreviewDrawingVisual
    {
        private RalnebexInkCanvas InkCanvas { get; set; }
        /// <summary>
        /// 存储已经被橡皮擦经过的BE
        /// </summary>
        public List<BaseElement> EraserBEList = new List<BaseElement>();
        public PreviewObjEraser(Point point, RalnebexInkCanvas inkCanvas) : base(point)
        {
            InkCanvas = inkCanvas;
            // Thickness 2 sets both the trail width and, through dashWidth, a step length of 4.
            mypen = new Pen(Brushes.Red, 2)
            {
                StartLineCap = PenLineCap.Round,
                EndLineCap = PenLineCap.Round,
            };
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawEllipse(mypen.Brush, null, point, 2, 2);
            }
            // LastPoint starts at the start point, so the constructor's AddPoint has zero length
            // and adds no dashes.
            LastIsDash = false;
            LastPoint = point;
            AddPoint(point);
        }

        /// <summary>
        /// Both fields persist between calls, so dashes and gaps keep alternating along the whole
        /// trail.
        /// </summary>
        private bool LastIsDash;
        private Point LastPoint;
        public override void AddPoint(Point p, bool LastOne = false)
        {
            // Dashes and gaps are each d = 2 * thickness long. The move is walked in whole steps
            // of d from LastPoint, toggling between dash and gap. Example: LastPoint (0,0), p
            // (10,0), d 4: dashCount 2.5, so a dash from 0 to 4 and a gap from 4 to 8; LastPoint
            // becomes (8,0).
            double dashWidth = mypen.Thickness / 2;
            var w = p.X - LastPoint.X;
            var h = p.Y - LastPoint.Y;
            var r = Math.Sqrt(w * w + h * h);
            var d = dashWidth * 4;
            var dashCount = r / d;
            // On a zero-length move w and h become NaN, but dashCount is 0, so the loop is
            // skipped.
            w = w / r;
            h = h / r;
            Point startPoint = LastPoint;
            if (dashCount > 0)
            {
                var newGeometry = new PathGeometry();
                var figures = new PathFigureCollection();
                for (int i = 1; i <= dashCount; i++)
                {
                    var endPoint = new Point(startPoint.X + w * d, startPoint.Y + h * d);
                    if (!LastIsDash)
                    {
                        LastIsDash = true;
                        figures.Add(new PathFigure()
                        {
                            StartPoint = startPoint,
                            IsClosed = false,
                            Segments = new PathSegmentCollection { new LineSegment(endPoint, true) }
                        });

                    }
                    else
                    {
                        LastIsDash = false;
                    }
                    startPoint.X = endPoint.X;
                    startPoint.Y = endPoint.Y;
                    PointList.Add(startPoint);
                }
                // This move's dashes share one new child visual; a move that yields only gaps adds
                // none.
                if (figures.Count > 0)
                {
                    newGeometry.Figures = figures;
                    // This local dv shadows the inherited one, so the start dot is untouched.
                    var dv = new DrawingVisual();
                    using (DrawingContext dc = dv.RenderOpen())
                    {
                        dc.DrawGeometry(null, mypen, newGeometry);
                    }
                    Children.Add(dv);
                }
            }


            var path = new StreamGeometry();
            using (StreamGeometryContext pathContext = path.Open())
            {
                // The hit path spans the whole move from the old LastPoint to p, remainder
                // included, in WriteBoard coordinates, widened by the 2-unit pen.
                pathContext.BeginFigure(new Point(LastPoint.X - InkCanvas.WriteBoard.Left, LastPoint.Y - InkCanvas.WriteBoard.Top), false, false);
                pathContext.LineTo(new Point(p.X - InkCanvas.WriteBoard.Left, p.Y - InkCanvas.WriteBoard.Top), true, true);
            }
            var pgt = path.GetWidenedPathGeometry(mypen);

            foreach (object obj in InkCanvas.WriteBoard.InkElement.Children)
            {
                if (obj.GetType().BaseType == typeof(BaseElement))
                {
                    var be = (BaseElement)obj;
                    // The list is never cleared, unlike the area eraser's, so it grows to every
                    // element touched during the drag.
                    if (!EraserBEList.Contains(be) && be.HitTest(pgt))
                    {
                        EraserBEList.Add(be);
                    }
                }
            }
            // LastPoint becomes the last whole-step end, not p, so the unwalked remainder starts
            // the next call's walk.
            LastPoint = startPoint;
        }

    }

}
