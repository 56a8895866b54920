/*
 * Draws a measuring tool in OnRender, either a straight ruler or a 45° or 30° set square with
 * millimetre ticks, or hosts a protractor control; the kind is fixed by the tool type passed to
 * the constructor. Tick spacing comes from MillimeterToPixel, so the drawing follows
 * WinBoardPara.DPI. Each render records the zero mark's X in _startVar, which StartValue exposes
 * and mouse move uses as a lower bound. ToolWidth sets the width and a height that suits the type,
 * and Angle rotates the whole control about the body's top-left corner. The grid mouse handlers
 * record in mouseDownState which part was pressed.
 */
namespace Cynebex.Drawing.Controls.SubjectTools
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for ControlTool.xaml
    /// </summary>
    public partial class ControlTool : UserControl
    {
        /// <summary>
        /// 工具类型
        /// </summary>
        private readonly Cynebex.Drawing.Common.ToolType _tooltype;

        /// <summary>
        /// 刻度起始位置
        /// </summary>
        private double _startVar;

        /// <summary>
        /// 0 for a press elsewhere, 1 for TbResize, 2 for TbRomote; set in Grid_MouseDown and reset
        /// to 0 on mouse up. g_MouseMove acts only on 4.
        /// </summary>
        public int mouseDownState = 0;
        /// <summary>
        /// 一英寸的毫米数
        /// </summary>
        private const double millimererTopixel = 25.4;//一英寸=25.4毫米
        /// <summary>
        /// 鼠标按下的位置
        /// </summary>
        public Point MousedownPoint;
        /// <summary>
        /// 终点
        /// </summary>
        private Point _endPoint2 = new Point(226, 0);
        private double angle = 0;
        private readonly SolidColorBrush PenBrush = new SolidColorBrush(Color.FromArgb(0xff, 231, 231, 231));
        private System.Windows.Media.Pen pen = new Pen { Thickness = 1, Brush = new SolidColorBrush(Color.FromRgb(102, 102, 102)) };
        private readonly SolidColorBrush BackBrush = new SolidColorBrush(Color.FromArgb(0xff, 231, 231, 231));
        public ControlTool(Cynebex.Drawing.Common.ToolType t = Cynebex.Drawing.Common.ToolType.StrangeRuler)
        {
            InitializeComponent();
            _tooltype = t;
        }

        /// <summary>
        /// 重绘
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // The protractor draws nothing here; its control is added as a child on Loaded.
            switch (_tooltype)
            {
                case Cynebex.Drawing.Common.ToolType.StrangeRuler:
                    this.DrawStrangeRuler(drawingContext);
                    break;
                case Cynebex.Drawing.Common.ToolType.TriRuler:
                    this.DrawTriRuler(drawingContext);
                    break;
                case Cynebex.Drawing.Common.ToolType.TriRuler2:
                    this.DrawTriRuler(drawingContext, 30);
                    break;
                case Cynebex.Drawing.Common.ToolType.Protrator:
                    break;
                default:
                    break;
            }
        }
        //毫米转像素
        public static double MillimeterToPixel(double length)
        {
            try
            {
                // Pixels per millimetre is DPI / 25.4, so at 96 DPI one millimetre is about 3.78
                // pixels. Any exception yields 0, which puts every tick at the same X.
                return Cynebex.Drawing.Common.Utility.WinBoardPara.DPI / millimererTopixel * length;

            }
            catch (System.Exception)
            {
                return 0;
            }

        }
        /// <summary>
        /// 特殊标尺
        /// </summary>
        public void DrawStrangeRuler(DrawingContext d)
        {
            Point p1 = new Point();//起始点
            Point p2 = new Point();//终点
            double height = 5;
            //画主体
            d.DrawRectangle(this.BackBrush, null, new Rect(0, 25, ToolWidth, 80));
            //画刻度线
            for (int i = 0; i < this.Width; i++)
            {
                // Every fifth index gets a longer tick. i = 4, 14, 24 (i / 5 even) get 7 pixels at
                // the half centimetres; i = 9, 19, 29 get 10 pixels and the label i / 10 + 1, so i
                // = 9 is labelled 1.
                if (i % 5 == 4)
                {
                    if (i / 5 % 2 == 0)
                    {
                        height = 7;
                    }
                    else
                    {
                        height = 10;
                        //写数字
                        var text = new FormattedText((i / 10 + 1).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
                        d.DrawText(text, new Point(i * MillimeterToPixel(1) - text.Width / 2 + 20, height + 27));
                    }
                    p1.X = i * MillimeterToPixel(1) + 20;
                    p1.Y = 25;
                    p2.X = i * MillimeterToPixel(1) + 20;
                    p2.Y = height + 25;
                    d.DrawLine(this.pen, p1, p2);
                }
                else
                {
                    height = 5;
                    p1.X = i * MillimeterToPixel(1) + 20;
                    p1.Y = 25;
                    p2.X = i * MillimeterToPixel(1) + 20;
                    p2.Y = height + 25;
                    d.DrawLine(this.pen, p1, p2);
                }
                // At i = 0 a 10-pixel tick labelled 0 is added one millimetre left of the first
                // tick, at 20 - pxPerMm, and its X is saved as _startVar.
                if (i == 0)
                {
                    height = 10;
                    //写数字
                    var text = new FormattedText((0).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
                    d.DrawText(text, new Point((i - 1) * MillimeterToPixel(1) - text.Width / 2 + 20, height + 27));
                    p1.X = (i - 1) * MillimeterToPixel(1) + 20;
                    p1.Y = 25;
                    p2.X = (i - 1) * MillimeterToPixel(1) + 20;
                    p2.Y = height + 25;
                    d.DrawLine(this.pen, p1, p2);

                    this._startVar = p1.X;
                }
                // Stops once the next tick would pass Width - 40. At 96 DPI and Width 400, (i + 1)
                // * 3.78 first exceeds 360 at i = 95, and that tick is still drawn.
                if ((i + 1) * MillimeterToPixel(1) > this.Width - 40)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 画三角尺
        /// </summary>
        public void DrawTriRuler(DrawingContext d, double angle = 45)
        {
            Point p1 = new Point(0, 25);
            Point p10 = new Point(this.Width, 25);
            Point p2 = new Point(0, 25);
            // The triangle has its right angle at p2, below the top edge. For 45 the apex sits at
            // half the width and the same distance down; otherwise it sits at 0.75 of the width
            // and Width·√3/4 down, giving 30° at p1. With Width 400, 45 gives (200, 225) and 30
            // gives about (300, 198.2).
            if (angle == 45)
            {
                p2.X = this.Width / 2;
                p2.Y = p2.X + 25;
            }
            else
            {
                p2.X = this.Width * 0.75;
                p2.Y = this.Width * Math.Sqrt(3) / 4 + 25;
            }
            //移除Grid中已有的Path
            for (int i = 0; i < this.gg.Children.Count; i++)
            {
                if (this.gg.Children[i].GetType() == typeof(System.Windows.Shapes.Path))
                {
                    this.gg.Children.RemoveAt(i);
                    break;
                }
            }

            // Only this Path's geometry is used, drawn with BackBrush below; the Path itself is
            // not added to gg.
            System.Windows.Shapes.Path myPath = new System.Windows.Shapes.Path
            {
                Data = new PathGeometry
                {
                    Figures = new PathFigureCollection
                    {
                        new PathFigure{
                            StartPoint = p1,
                            IsClosed = true,
                            Segments = new PathSegmentCollection{
                        new LineSegment(p10,false),
                        new LineSegment(p2,false),
                   }}
}
                },
                Fill = this.BackBrush,
            };
            d.DrawGeometry(this.BackBrush, null, myPath.Data);
            Point p3 = new Point();
            Point p4 = new Point();
            double height = 5;
            // Same tick scheme as the straight ruler, but offset 40 pixels from the left and
            // stopped at Width - 60.
            for (int i = 0; i < this.Width; i++)
            {
                if (i % 5 == 4)
                {
                    if (i / 5 % 2 == 0)
                    {
                        height = 7;
                    }
                    else
                    {
                        height = 10;
                        //写数字
                        var text = new FormattedText((i / 10 + 1).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
                        d.DrawText(text, new Point(i * MillimeterToPixel(1) - text.Width / 2 + 40, height + 2 + 25));

                        p3.X = i * MillimeterToPixel(1) + 40;
                        p3.Y = 25;
                        p4.X = i * MillimeterToPixel(1) + 40;
                        p4.Y = height + 25;
                        d.DrawLine(this.pen, p3, p4);
                    }
                    p3.X = i * MillimeterToPixel(1) + 40;
                    p3.Y = 25;
                    p4.X = i * MillimeterToPixel(1) + 40;
                    p4.Y = height + 25;
                    d.DrawLine(this.pen, p3, p4);
                }
                else
                {
                    height = 5;
                    p3.X = i * MillimeterToPixel(1) + 40;
                    p3.Y = 25;
                    p4.X = i * MillimeterToPixel(1) + 40;
                    p4.Y = height + 25;
                    d.DrawLine(this.pen, p3, p4);
                }
                if (i == 0)
                {
                    height = 10;
                    //写数字
                    var text = new FormattedText((0).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 10, Brushes.Black);
                    d.DrawText(text, new Point((i - 1) * MillimeterToPixel(1) - text.Width / 2 + 40, height + 2 + 25));

                    p3.X = (i - 1) * MillimeterToPixel(1) + 40;
                    p3.Y = 25;
                    p4.X = (i - 1) * MillimeterToPixel(1) + 40;
                    p4.Y = height + 25;
                    d.DrawLine(this.pen, p3, p4);

                    this._startVar = p3.X;
                }
                if ((i + 1) * MillimeterToPixel(1) > this.Width - 60)
                {
                    break;
                }
            }
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this._tooltype == Cynebex.Drawing.Common.ToolType.Protrator)
            {
                // The protractor is a fixed 500 by 330 child of g, independent of ToolWidth.
                Protractor p = new Protractor();
                p.Width = 500;
                p.Height = 330;
                g.Children.Add(p);
            }
            // The label shows the Angle resource string and the current angle, which is 0 until
            // Angle is set.
            this.tbAngle.Text = this.FindResource("Angle")?.ToString() + "：" + this.angle;
        }
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source == this.TbResize)
            {
                this.mouseDownState = 1;
            }
            else if (e.Source == this.TbRomote)
            {
                this.mouseDownState = 2;
            }
            else
            {
                this.mouseDownState = 0;
            }
            // The press position is kept in g's coordinates.
            this.MousedownPoint.X = e.GetPosition(g).X;
            this.MousedownPoint.Y = e.GetPosition(g).Y;
        }
        public double Angle
        {
            get { return this.angle; }
            set
            {
                this.angle = value;
                // Each set replaces RenderTransform with a new rotation in degrees about (0, 25),
                // the top-left corner of the drawn body, and refreshes the label.
                RotateTransform rorate = new RotateTransform();
                rorate.CenterX = 0;
                rorate.CenterY = 25;

                rorate.Angle = this.angle;
                this.RenderTransform = rorate;
                this.tbAngle.Text = this.FindResource("Angle")?.ToString() + "：" + this.angle;
            }
        }
        public double ToolWidth
        {
            get { return this.Width; }
            set
            {
                this.Width = value;
                // Height depends on the type: 105 for the ruler; value / 2 + 25 for the set
                // squares, which fits the 45° apex at value / 2 below the 25-pixel top margin;
                // value / 2 for the protractor.
                switch (this._tooltype)
                {
                    case Cynebex.Drawing.Common.ToolType.StrangeRuler: this.Height = 80 + 25;
                        break;
                    case Cynebex.Drawing.Common.ToolType.TriRuler: this.Height = value / 2 + 25;
                        break;
                    case Cynebex.Drawing.Common.ToolType.TriRuler2: this.Height = value / 2 + 25;
                        break;
                    case Cynebex.Drawing.Common.ToolType.Protrator: this.Height = value / 2;
                        break;
                    default:
                        break;
                }
            }
        }
        public double StartValue
        {
            // Zero-mark X from the last render; 0 before the first render.
            get { return this._startVar; }
        }
        /// <summary>
        /// Starts at (226, 0) and is replaced only by g_MouseMove while mouseDownState is 4.
        /// </summary>
        public Point EndPoint
        {
            get
            {
                return this._endPoint2;
            }

        }

        private void g_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.GetPosition(g);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // X is held no lower than the zero mark, and the new end point sits 13 pixels
                // right of that X with Y 0.
                double x = p.X < this._startVar ? this._startVar : p.X;

                if (this.mouseDownState == 4)
                {
                    this._endPoint2 = new Point(x + 13, 0);

                }
            }

        }
        private void g_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Any release ends the current press mode.
            this.mouseDownState = 0;
        }

        /// <summary>
        /// Removes the control from its parent's Children; the parent is expected to be a Panel.
        /// </summary>
        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Panel).Children.Remove(this);
        }
    }
}
