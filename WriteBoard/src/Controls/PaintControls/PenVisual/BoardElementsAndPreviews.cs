/*
 * Draws whiteboard items as filled geometry. Two card elements paint a picture with a caption, and
 * two stored shapes keep their outline and clip as geometry. The remaining classes are live
 * previews that redraw a shape each time the pointer moves. Each preview keeps its first point as
 * StartPoint, and every AddPoint call rebuilds the whole figure from StartPoint to the newest
 * point and replaces the content of dv. Outlines become area through GetWidenedPathGeometry,
 * filled shapes go through Geometry.Combine with an empty geometry, and both are painted with a
 * brush and no pen. Each element's GetProperty copies its state into a property object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 数学白板
    /// </summary>
    public class MathBoardElement : BaseElement
    {
        /// <summary>
        /// Encoded image bytes for the card's picture; Draw decodes them on every call, so they
        /// must be set before the first draw.
        /// </summary>
        public byte[] Img;

        public string Url;

        public string Tittle;

        /// <summary>
        /// Every card is 140 wide and 170 high: a 140-square picture above a 30-high title strip,
        /// matching the rectangles Draw paints.
        /// </summary>
        public MathBoardElement()
        {
            Width = 140;

            Height = 170;
        }

        public override void Draw(DrawingContext dc)
        {
            // The picture is decoded again on each Draw; DecodePixelWidth and DecodePixelHeight
            // shrink it to 138 pixels each way while decoding, and DrawImage then stretches it
            // over the 140-square area.
            BitmapImage backg = new BitmapImage
            {
                CacheOption = BitmapCacheOption.Default,
                CreateOptions = BitmapCreateOptions.None
            };
            backg.BeginInit();
            backg.StreamSource = new MemoryStream(Img);
            backg.DecodePixelWidth = 138;
            backg.DecodePixelHeight = 138;
            backg.EndInit();
            // Freezing makes the bitmap unmodifiable, so it can be held by the drawing and used
            // from other threads.
            backg.Freeze();
            ImageSource backimg = backg;

            // The white card with its one-pixel border is drawn first so the picture and the strip
            // sit on top of it.
            dc.DrawRectangle(Brushes.White, new Pen(new SolidColorBrush(Color.FromRgb(0x48, 0x7F, 0xF6)), 1), new Rect(0, 0, 140, 170));

            dc.DrawImage(backimg, new Rect(0, 0, 140, 140));

            // Solid strip in the border colour covering the bottom 30 pixels, y 140 to 170, behind
            // the title.
            dc.DrawRectangle(new SolidColorBrush(Color.FromRgb(0x48, 0x7F, 0xF6)), null, new Rect(0, 140, 140, 30));

            // White text at size 10, wrapped at 130 pixels with no trimming, so a long title goes
            // onto further lines instead of being cut.
            FormattedText text = new FormattedText(Tittle, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 10, new SolidColorBrush(Color.FromRgb(0xFF, 0xFF, 0xFF)))
            {
                MaxTextWidth = 130,
                Trimming = TextTrimming.None,
                TextAlignment = TextAlignment.Justify
            };

            // Centres the text block in the strip: a title 60 wide and 14 high lands at (40, 148).
            // A block taller than 30 starts above y 140 and reaches into the picture.
            dc.DrawText(text, new Point((140 - text.Width) / 2, 140 + (30 - text.Height) / 2));

            backg = null;

            backimg = null;
        }

        /// <summary>
        /// The Img array is handed over by reference, so the property object and the element share
        /// the same bytes.
        /// </summary>
        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualMathBoard pro = new PropertyVisualMathBoard
            {
                Img = Img,

                MoveX = MoveX,

                MoveY = MoveY,

                Url = Url,

                Tittle = Tittle,

                ID = Id,

                ZIndex = Zindex

            };

            return pro;
        }
    }

    /// <summary>
    /// 无书PPT
    /// </summary>
    public class NoBookElement : BaseElement
    {
        /// <summary>
        /// Names the picture file that Draw loads and is also shown as the caption text.
        /// </summary>
        public string Url;

        /// <summary>
        /// The card is 190 by 151: a 182 by 121 picture inset at (4, 5) with a caption line under
        /// it.
        /// </summary>
        public NoBookElement()
        {
            Width = 190;

            Height = 151;
        }

        public override void Draw(DrawingContext dc)
        {
            BitmapImage backg = new BitmapImage
            {
                CacheOption = BitmapCacheOption.Default,
                CreateOptions = BitmapCreateOptions.None
            };
            backg.BeginInit();
            // The picture is read from disk on every Draw: a .jpg named by Url in the Img folder
            // of the application base directory. With Url "lesson" the path ends in
            // Img\lesson.jpg, and File.ReadAllBytes throws if that file is not there.
            backg.StreamSource = new MemoryStream(File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + "Img\\" + Url + ".jpg"));
            backg.DecodePixelWidth = 182;
            backg.DecodePixelHeight = 121;
            backg.EndInit();
            backg.Freeze();
            ImageSource backimg = backg;

            // The picture covers x 4 to 186 and y 5 to 126, inside the 190 by 151 border drawn
            // next.
            dc.DrawImage(backimg, new Rect(4, 5, 182, 121));

            dc.DrawRectangle(null, new Pen { Thickness = 1, Brush = new SolidColorBrush(Color.FromRgb(0xC9, 0xE6, 0xC3)) }, new Rect(0, 0, 190, 151));

            // The caption is the Url itself, in grey at size 10.
            FormattedText text = new FormattedText(Url, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Microsoft YaHei"), 10, new SolidColorBrush(Color.FromRgb(102, 102, 102)))
            {
                // The text is centred under the 182-wide thumbnail and stays inside the card.
                MaxTextWidth = 182,
                Trimming = TextTrimming.CharacterEllipsis,
                TextAlignment = TextAlignment.Center
            };

            // The caption starts 5 pixels below the picture's bottom edge at y 126, and its left
            // edge matches the picture's.
            dc.DrawText(text, new Point(4, 131));

            backg = null;

            backimg = null;
        }

        public override PropertyVisualBase GetProperty()
        {
            // The size is not saved, only the Id, the position, the Url and the layer flags.
            PropertyVisualNoBook pro = new PropertyVisualNoBook
            {
                ID = Id,

                MoveX = MoveX,

                MoveY = MoveY,

                Url = Url,

                TopMost = TopMost,

                ZIndex = Zindex

            };

            return pro;
        }

    }

    #region 图形

    #region 平行四边形
    /// <summary>
    /// 平行四边形
    /// </summary>
    public class PreviewParallelogram : PreviewDrawingVisual
    {
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 平行四边形
        /// </summary>
        /// <param name="point">起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewParallelogram(Point point, bool isFill) : base(point)
        {
            // Round caps and joins round the corners of the widened outline. Thickness and colour
            // are read from WinBoardPara once here, so changing them later does not alter a
            // preview that has already started.
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            StartPoint = point;
            // Draws the zero-size shape at the start point so dv already has content before the
            // first AddPoint.
            Draw(point);
        }

        /// <summary>
        /// 为当前实线添加point点
        /// </summary>
        /// <param name="p"></param>
        /// <param name="LastOne"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            // LastOne is ignored. Each point is kept in PointList, and the shape is rebuilt from
            // StartPoint to this newest point, so only the latest point sets the size.
            PointList.Add(p);
            Draw(PointList.Last());
        }

        private void Draw(Point p)
        {
            // lenX and lenY keep their sign, so dragging up or to the left mirrors the shape
            // instead of normalising the box.
            double lenX = p.X - StartPoint.X;

            double lenY = p.Y - StartPoint.Y;

            pg = null;

            double baoyuren = WinBoardPara.GraphicalThickness / 2;

            PathGeometry pathgeo = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        // Corners for a drag from (0, 0) to (100, 50) are (0, 50), (70, 50), (100,
                        // 0) and (30, 0). The bottom edge starts at the start X, and the top edge
                        // is shifted right by 30 percent of the width.
                        StartPoint = new Point(StartPoint.X, lenY + StartPoint.Y),
                        IsClosed = true,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(lenX * 0.7 + StartPoint.X, lenY + StartPoint.Y), true),
                            new LineSegment(new Point(lenX + StartPoint.X, StartPoint.Y), true),
                            new LineSegment(new Point(lenX * 0.3 + StartPoint.X, StartPoint.Y), true)
                        }
                    }
                }
            };

            // A filled shape is passed through Combine with an empty geometry to get its area as a
            // PathGeometry. An outline is widened by the pen into the ring it would stroke. Either
            // result is then filled with the pen's brush and no pen.
            if (IsFill) pg = Geometry.Combine(pathgeo, new PathGeometry(), GeometryCombineMode.Union, null);
            else pg = pathgeo.GetWidenedPathGeometry(mypen);

            // RenderOpen replaces whatever dv held, so each move shows only the newest shape.
            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }

    #endregion

    #region 五边形

    /// <summary>
    /// 五边形
    /// </summary>
    public class PreviewPentagon : PreviewDrawingVisual
    {
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 五边形
        /// </summary>
        /// <param name="point">起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewPentagon(Point point, bool isFill) : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            StartPoint = point;
            Draw(point);
        }

        /// <summary>
        /// 为当前实线添加point点
        /// </summary>
        /// <param name="p"></param>
        /// <param name="LastOne"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        private void Draw(Point p)
        {
            double lenX = p.X - StartPoint.X;

            double lenY = p.Y - StartPoint.Y;

            List<Point> pointList = new List<Point>();
            // Vertices for a drag from (0, 0) to (100, 100) are (80.9, 100), (19.1, 100), (0,
            // 38.2), (50, 0) and (100, 38.2). They run along the bottom, up the left, to the top
            // centre and down the right.
            pointList.Add(new Point() { X = StartPoint.X + lenX * 0.809016994374948, Y = StartPoint.Y + lenY });
            pointList.Add(new Point() { X = StartPoint.X + lenX * 0.190983005625053, Y = StartPoint.Y + lenY });
            pointList.Add(new Point() { X = StartPoint.X, Y = StartPoint.Y + lenY * 0.381966011250105 });
            pointList.Add(new Point() { X = StartPoint.X + lenX * 0.5, Y = StartPoint.Y });
            pointList.Add(new Point() { X = StartPoint.X + lenX, Y = StartPoint.Y + lenY * 0.381966011250105 });

            StreamGeometry geo = new StreamGeometry();

            using (StreamGeometryContext gc = geo.Open())
            {
                // BeginFigure takes IsFill as the figure's filled flag and closes the figure back
                // to the first vertex; each LineTo is a stroked straight edge.
                gc.BeginFigure(pointList[0], IsFill, true);
                for (int i = 1; i < pointList.Count; i++)
                {
                    gc.LineTo(pointList[i], true, false);
                }
            }

            pg = null;

            // Same split as the other previews: an outline becomes the widened ring, and a fill
            // becomes the shape's area.
            if (!IsFill) pg = geo.GetWidenedPathGeometry(mypen);
            else pg = Geometry.Combine(geo, new PathGeometry(), GeometryCombineMode.Union, null);

            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }

            System.Diagnostics.Debug.Print(pg.Bounds.ToString());
        }
    }

    #endregion

    #region 自定义图形

    /// <summary>
    /// 自定义图形
    /// </summary>
    public class CustomGpaElement : BaseElement
    {
        /// <summary>
        /// The widened stroke shifted so its bounding box starts at the origin; Draw fills it with
        /// mybrush and no pen.
        /// </summary>
        PathGeometry drawGeometry;

        /// <summary>
        /// Builds a freehand stroke from lp. The points are copied into PointList, joined by
        /// straight lines into one closed figure, and widened by a pen of width grawidth into the
        /// area that Draw fills.
        /// </summary>
        public CustomGpaElement(double eleWidth, double eleHeight, double grawidth, Color color, List<Point> lp,string _clip)
        {

            PenThickness = grawidth;

            PenColor = color;

            // This pen has no brush: it only shapes the widening, and the colour comes from
            // mybrush.
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = grawidth
            };

            mybrush = new SolidColorBrush(color);

            PointList = new List<Point>();

            // Points are copied into a new list, so later changes to the lp list do not reach this
            // element.
            if (lp != null)
            {
                foreach (Point p in lp)
                {
                    PointList.Add(new Point(p.X, p.Y));
                }
            }

            StreamGeometry geo = new StreamGeometry();

            using (StreamGeometryContext gc = geo.Open())
            {
                // PointList[0] opens the figure, so a null or empty lp leaves no first point and
                // this line throws.
                gc.BeginFigure(PointList[0], false, true);
                for (int i = 1; i < PointList.Count; i++)
                {
                    gc.LineTo(PointList[i], true, false);
                }
            }

            PathGeometry geoWidenedPath = geo.GetWidenedPathGeometry(mypen);

            // Combining with an empty rectangle under a translation moves the widened stroke so
            // its bounds start at (0, 0). For example, a stroke whose bounds begin at (250, 80) is
            // shifted by (-250, -80). The position is held in MoveX and MoveY instead.
            drawGeometry = Geometry.Combine(geoWidenedPath, new RectangleGeometry(), GeometryCombineMode.Union, new TranslateTransform(0 - geoWidenedPath.Bounds.Left, 0 - geoWidenedPath.Bounds.Top));

            // An empty _clip builds a new stroke: the clip is the same shifted shape, the position
            // comes from the stroke's bounds, and the size from the clip's bounds. Otherwise the
            // size and clip are taken as given, and MoveX and MoveY are left unchanged.
            if (_clip == "")
            {
                PathGeometryClip = Geometry.Combine(geoWidenedPath, new RectangleGeometry(), GeometryCombineMode.Union, new TranslateTransform(0 - geoWidenedPath.Bounds.Left, 0 - geoWidenedPath.Bounds.Top));

                MoveX = geoWidenedPath.Bounds.Left;

                MoveY = geoWidenedPath.Bounds.Top;

                Width = PathGeometryClip.Bounds.Width;

                Height = PathGeometryClip.Bounds.Height;
            }
            else
            {
                Width = eleWidth;

                Height = eleHeight;

                // The clip string is parsed back into geometry by the shared converter and used
                // without the translation applied on the other branch.
                PathGeometryClip = Geometry.Combine(StaticClass.geometryConverter.ConvertFromString(_clip) as StreamGeometry, new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
        }

        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

        /// <summary>
        /// Saves the original points rather than the shifted geometry, with the clip written as a
        /// path string. The en-GB formatting keeps a dot as the decimal separator.
        /// </summary>
        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualGpa pro = new PropertyVisualGpa
            {
                ID = Id,

                IsLocked = IsLocked,

                Selected = IsSelected,

                Angle = Angle,

                MoveX = MoveX,

                MoveY = MoveY,

                Width = Width,

                Height = Height,

                penColor = MyMath.Color2string(PenColor),

                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,

                penThickness = PenThickness,

                TopMost = TopMost,

                ZIndex = Zindex,

                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
            };

            // A fresh list, so the saved property does not share PointList with the live element.
            pro.PointList = new List<Point>();

            foreach (Point p in PointList) pro.PointList.Add(new Point(p.X, p.Y));

            return pro;
        }
    }

    #endregion

    #region 矩形

    /// <summary>
    /// 矩形
    /// </summary>
    public class PreviewRectangle : PreviewDrawingVisual
    {
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 矩形
        /// </summary>
        /// <param name="point">起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewRectangle(Point point, bool isFill) : base(point)
        {
            // Unlike most of the other shapes, this pen sets no LineJoin, so the widened outline
            // uses the default miter join at its corners.
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            StartPoint = point;
            Draw(point);
        }

        /// <summary>
        /// 为当前实线添加point点
        /// </summary>
        /// <param name="p"></param>
        /// <param name="LastOne"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);

            Draw(PointList.Last());
        }

        private void Draw(Point p)
        {
            double lenX = p.X - StartPoint.X;

            double lenY = p.Y - StartPoint.Y;

            PathGeometry pathgeo = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        // Corners in order: the start, along the X edge, the dragged point, then
                        // back along the Y edge. With negative lengths the rectangle simply opens
                        // the other way.
                        StartPoint = new Point(StartPoint.X, StartPoint.Y),
                        IsClosed = true,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(StartPoint.X + lenX, StartPoint.Y), true),
                            new LineSegment(new Point(StartPoint.X + lenX, StartPoint.Y + lenY), true),
                            new LineSegment(new Point(StartPoint.X , StartPoint.Y + lenY), true)
                        }
                    }
                }
            };

            pg = null;

            if (IsFill)
            {
                pg = Geometry.Combine(pathgeo, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                pg = pathgeo.GetWidenedPathGeometry(mypen);
            }

            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }

    /// <summary>
    /// 圆角矩形
    /// </summary>
    public class PreviewRectangle2 : PreviewDrawingVisual
    {
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 矩形
        /// </summary>
        /// <param name="point">起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewRectangle2(Point point, bool isFill) : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };
            IsFill = isFill;
            StartPoint = point;
            Draw(point);
        }

        /// <summary>
        /// 为当前实线添加point点
        /// </summary>
        /// <param name="p"></param>
        /// <param name="LastOne"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);

            Draw(PointList.Last());
        }

        private void Draw(System.Windows.Point p)
        {
            // Unlike the other previews, this one normalises the drag box, because a Rect cannot
            // have a negative width or height. A drag from (100, 100) to (40, 130) gives a Rect at
            // (40, 100), 60 wide and 30 high.
            double lenX = Math.Abs(p.X - StartPoint.X);

            double lenY = Math.Abs(p.Y - StartPoint.Y);

            double startPointX = p.X > StartPoint.X ? StartPoint.X : p.X;

            double startPointY = p.Y > StartPoint.Y ? StartPoint.Y : p.Y;

            // The corner radius is fixed at 10 in both directions, whatever the box size.
            RectangleGeometry square = new RectangleGeometry()
            {
                RadiusX = 10,

                RadiusY = 10,

                Rect = new Rect(startPointX, startPointY, lenX, lenY),
            };

            pg = null;

            if (IsFill)
            {
                pg = Geometry.Combine(square, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                pg = square.GetWidenedPathGeometry(mypen);
            }

            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }

    /// <summary>
    /// 矩形元素
    /// </summary>
    public class RectangleElement : BaseElement
    {

        /// <summary>
        /// The geometry that Draw fills; without a _path it is parsed from the clip's string.
        /// </summary>
        PathGeometry drawGeometry;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// eleWidth and eleHeight set the size, and _width sets the pen thickness. An empty _clip
        /// builds the rectangle from that size; otherwise _clip and, when given, _path are parsed
        /// as path strings. Width, Height, PenThickness and mypen must be set before GetPath, which
        /// reads them.
        /// </summary>
        public RectangleElement(double eleWidth, double eleHeight, double _width, Color color, bool _isFill, string _clip,string _path="")
        {
            IsFill = _isFill;

            PenThickness = _width;

            PenColor = color;

            Width = eleWidth;

            Height = eleHeight;

            PointList = new List<Point>();

            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,

                StartLineCap = PenLineCap.Round,

                Thickness = _width
            };

            mybrush = new SolidColorBrush(color);

            GetPath(_clip,_path);

            // With no _path, the clip is written out with the invariant culture and parsed again,
            // so drawGeometry is a separate geometry with the clip's shape.
            if (_path == "") drawGeometry = Geometry.Combine(StaticClass.geometryConverter.ConvertFromString(PathGeometryClip.ToString(CultureInfo.InvariantCulture)) as StreamGeometry, new RectangleGeometry(), GeometryCombineMode.Union, null);
            else drawGeometry = Geometry.Combine(StaticClass.geometryConverter.ConvertFromString(_path) as StreamGeometry, new RectangleGeometry(), GeometryCombineMode.Union, null);
        }

        /// <summary>
        /// Both geometries are written as path strings, along with IsFill, in the form the
        /// constructor parses from _clip and _path.
        /// </summary>
        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualRectangle pro = new PropertyVisualRectangle
            {
                ID = Id,

                IsLocked = IsLocked,

                Selected = IsSelected,

                Angle = Angle,

                MoveX = MoveX,

                MoveY = MoveY,

                Width = Width,

                Height = Height,

                drawGeomotry = drawGeometry.ToString(CultureInfo.CreateSpecificCulture("en-GB")),

                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,

                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),

                ZIndex = Zindex,

                penColor = MyMath.Color2string(PenColor),

                penThickness = PenThickness,

                TopMost = TopMost,

                IsFill=IsFill
            };

            return pro;
        }

        /// <summary>
        /// 设置路径
        /// </summary>
        /// <param name="_clip"></param>
        /// <param name="_path"></param>
        private void GetPath(string _clip,string _path)
        {
            // The rectangle is inset by half the pen thickness so its widened outline stays within
            // Width by Height. At 100 by 60 with thickness 4, the corners are (2, 2), (2, 58),
            // (98, 58) and (98, 2), and the outline spans 0 to 100 and 0 to 60.
            if (_clip == "")
            {
                double w = Width;

                double h = Height;

                double baoyuren = PenThickness / 2;

                PathGeometry pathgeo = new PathGeometry()
                {
                    Figures = new PathFigureCollection()
                    {
                        new PathFigure()
                        {
                            StartPoint = new Point(baoyuren, baoyuren),
                            IsClosed = true,
                            Segments = new PathSegmentCollection()
                            {
                                new LineSegment(new Point(baoyuren, h-baoyuren), true),
                                new LineSegment(new Point(w-baoyuren, h-baoyuren), true),
                                new LineSegment(new Point(w-baoyuren , baoyuren), true)
                            }
                        }
                    }
                };

                // For a fill, the clip is the inset area; for an outline, it is the ring the pen
                // would stroke.
                if (IsFill)
                {
                    PathGeometryClip = Geometry.Combine(pathgeo, new PathGeometry(), GeometryCombineMode.Union, null);
                }
                else
                {
                    PathGeometryClip = pathgeo.GetWidenedPathGeometry(mypen);
                }
            }
            else
            {
                PathGeometryClip = Geometry.Combine(StaticClass.geometryConverter.ConvertFromString(_clip) as StreamGeometry, new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
        }

        /// <summary>
        /// Fills drawGeometry with the element's brush and no pen, so an outline shows as its
        /// widened ring.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

    }

    #endregion

    #region 高档四棱锥

    /// <summary>
    /// 高档四棱锥
    /// </summary>
    public class PreviewRectangularPyramid : PreviewDrawingVisual
    {
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// Pen for the dashed edges. It has no brush because it only shapes the dashed widening,
        /// and the result is filled with mypen's brush.
        /// </summary>
        private readonly Pen dashPen;

        /// <summary>
        /// 高档四棱锥
        /// </summary>
        /// <param name="point"></param>
        public PreviewRectangularPyramid(Point point) : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };

            // Dashes and gaps are 2 each, which WPF measures in multiples of the pen thickness.
            dashPen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new DashStyle(new List<double> { 2, 2 }, 0)
            };
            StartPoint = point;
            // Goes through AddPoint rather than Draw, so the start point is also appended to
            // PointList.
            AddPoint(point);
        }

        /// <summary>
        /// 添加一个point
        /// </summary>
        /// <param name="p"></param>
        /// <param name="LastOne"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }

        private void Draw(Point p)
        {
            double lenX = p.X - StartPoint.X;

            double lenY = p.Y - StartPoint.Y;

            double x = StartPoint.X;

            double y = StartPoint.Y;

            pg = null;

            double width = lenX;

            double height = lenY;

            // baoyuren is 0 here, so every offset that uses it drops out and the vertices sit on
            // the drag box.
            double baoyuren = 0;

            // Five solid edges. For a drag from (0, 0) to (100, 100) the corners are (0, 100),
            // (70, 100) and (100, 60), with the apex at (50, 0). The solid lines join the first
            // corner to the second, the second to the third, and the apex to each of those three
            // corners.
            PathGeometry pathgeo = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint = new Point(baoyuren + x, height - baoyuren + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(width / 10*7-baoyuren + x, height - baoyuren +y), true)
                        }
                    },
                    new PathFigure()
                    {
                        StartPoint = new Point(width / 10*7-baoyuren + x, height - baoyuren +y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(width -baoyuren + x, height / 10*6-baoyuren+y), true)
                        }
                    },
                    new PathFigure()
                    {
                        StartPoint = new Point(baoyuren + x, height - baoyuren + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(width / 10*5 + x,  baoyuren +y), true)
                        }
                    },
                    new PathFigure()
                    {
                        StartPoint = new Point(width / 10*5+x,  baoyuren +y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(width / 10*7-baoyuren + x, height -baoyuren + y), true)
                        }
                    },
                    new PathFigure()
                    {
                        StartPoint = new Point(width / 10*5+x, baoyuren + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(width -baoyuren + x, height / 10*6-baoyuren + y), true)
                        }
                    }
                }
            };

            // Three dashed edges meet at a fourth corner, (30, 60) in the same example. They run
            // to it from the apex and from (100, 60), and from it back to (0, 100).
            PathGeometry dashGeo = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        StartPoint = new Point(width / 10*5+x ,  baoyuren +y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(width / 10*3 +baoyuren + x, height / 10*6+baoyuren +y), true)
                        }
                    },
                    new PathFigure()
                    {
                        StartPoint = new Point(width -baoyuren + x, height / 10*6-baoyuren + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(width / 10*3 +baoyuren + x, height / 10*6+baoyuren +y), true)
                        }
                    },
                    new PathFigure()
                    {
                        StartPoint = new Point(width / 10*3 +baoyuren + x, height / 10*6+baoyuren +y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(baoyuren + x, height - baoyuren + y), true)
                        }
                    }
                }
            };

            // Both sets are widened and united into one geometry, so the solid and dashed edges
            // are filled together with one brush.
            pg = Geometry.Combine(pathgeo.GetWidenedPathGeometry(mypen), dashGeo.GetWidenedPathGeometry(dashPen), GeometryCombineMode.Union, null);

            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
    #endregion

    #region 菱形

    /// <summary>
    /// 菱形
    /// </summary>
    public class PreviewRhombus : PreviewDrawingVisual
    {
        /// <summary>
        /// 起始点
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 是否填充
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// 菱形
        /// </summary>
        /// <param name="point">起始点</param>
        /// <param name="isFill">是否填充</param>
        public PreviewRhombus(Point point, bool isFill) : base(point)
        {
            mypen = new Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor)
            };

            IsFill = isFill;
            StartPoint = point;
            Draw(point);
        }

        /// <summary>
        /// 为当前实线添加point点
        /// </summary>
        /// <param name="p"></param>
        /// <param name="LastOne"></param>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(PointList.Last());
        }

        private void Draw(Point p)
        {
            double lenX = p.X - StartPoint.X;

            double lenY = p.Y - StartPoint.Y;

            // PenThickness is refreshed from WinBoardPara on each redraw, while mypen keeps the
            // thickness read when the preview began.
            PenThickness = WinBoardPara.GraphicalThickness;

            pg = null;

            PathGeometry pathgeo = new PathGeometry()
            {
                Figures = new PathFigureCollection()
                {
                    new PathFigure()
                    {
                        // Vertices are the midpoints of the drag box's sides: a drag from (0, 0)
                        // to (100, 60) gives (0, 30), (50, 0), (100, 30) and (50, 60).
                        StartPoint = new Point(StartPoint.X, StartPoint.Y + lenY / 2),
                        IsClosed = true,
                        Segments = new PathSegmentCollection()
                        {
                            new LineSegment(new Point(lenX / 2 + StartPoint.X, StartPoint.Y), true),
                            new LineSegment(new Point(lenX + StartPoint.X, lenY / 2 + StartPoint.Y), true),
                            new LineSegment(new Point(lenX / 2 + StartPoint.X, lenY + StartPoint.Y), true)
                        }
                    }
                }
            };

            if (IsFill)
            {
                pg = Geometry.Combine(pathgeo, new PathGeometry(), GeometryCombineMode.Union, null);
            }
            else
            {
                pg = pathgeo.GetWidenedPathGeometry(mypen);
            }

            using (DrawingContext dc = dv.RenderOpen())
            {
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }

    #endregion

    #endregion
}
