/*
 * Draws a measuring tool on a whiteboard: a straight ruler, a 45° or 30° set square, or, for the
 * Protrator type, a Protractor child control. The tool type is fixed in the constructor. OnRender
 * dispatches on it to a drawing method, which lays out millimetre ticks at the display's DPI and
 * stores the x of the zero tick in _startVar. ToolWidth sizes the control for each type, and Angle
 * rotates it about the top-left of the drawn body. The mouse handlers record which part was
 * pressed and keep pointer positions from falling left of the zero tick.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WriteBoard.Controls.SubjectTools
{
    /// <summary>
    /// Interaction logic for ControlTool.xaml
    /// </summary>
    public partial class ControlTool : System.Windows.Controls.UserControl
    {
        private WriteBoard.Common.ToolType _tooltype;
        private SolidColorBrush PenBrush = new SolidColorBrush(Color.FromArgb(255, 231, 231, 231));
        private System.Windows.Media.Pen pen = new System.Windows.Media.Pen()
        {
            Thickness = 1,
            Brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 102, 102))
        };
        private SolidColorBrush BackBrush = new SolidColorBrush(Color.FromArgb(255, 231, 231, 231));
        /// <summary>
        /// 判断按下到底是点击了哪个空间0.无；1.size；2.remote
        /// </summary>
        public int mouseDownState = 0;

        public System.Windows.Point MousedownPoint = new Point();
        /// <summary>
        /// 最左端
        /// </summary>
        private System.Windows.Point _endPoint2 = new Point(226, 0);

        /// <summary>
        /// Millimetres per inch. MillimeterToPixel divides the DPI by it to get pixels per
        /// millimetre.
        /// </summary>
        private const double millimererTopixel = 25.4;//1inch = 25.4mm

        public ControlTool(WriteBoard.Common.ToolType t = Common.ToolType.StrangeRuler)
        {
            InitializeComponent();
            _tooltype = t;
        }

        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            switch (_tooltype)
            {
                case Common.ToolType.Protrator:
                    break;
                case Common.ToolType.StrangeRuler:
                    DrawStrangeRuler(drawingContext);
                    break;
                case Common.ToolType.TriRuler:
                    DrawTriRuler(drawingContext);
                    break;
                case Common.ToolType.TriRuler2:
                    DrawTriRuler(drawingContext, 30);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Multiplies pixels per millimetre by the length. At 96 DPI, 96 / 25.4 ≈ 3.78 px per mm,
        /// so 10 mm ≈ 37.8 px. Any exception while reading or converting the DPI returns 0.
        /// </summary>
        public static double MillimeterToPixel(double length)
        {
            try
            {
                return ((double)Common.Utility.WinBoardPara.DPI) / millimererTopixel * length;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public void DrawStrangeRuler(System.Windows.Media.DrawingContext d)
        {
            System.Windows.Point p = new System.Windows.Point();
            System.Windows.Point p2 = new System.Windows.Point();
            double topY = 5;

            // The body band runs from y 25 down to y 105, matching the height of 105 that
            // ToolWidth sets for this type.
            d.DrawRectangle(BackBrush, null, new System.Windows.Rect(0, 25, ToolWidth, 80));
            // Index i is the tick (i + 1) mm right of zero, drawn at x = i·pxPerMm + 20. Plain
            // millimetre ticks are 5 long. Half-centimetre ticks (i = 4, 14, 24…) are 7 long.
            // Ticks at i = 9, 19, 29… are 10 long and carry a label, where i / 10 + 1 gives 1, 2,
            // 3.
            for (int i = 0; i < Width; i++)
            {
                if (i % 5 == 4)
                {
                    if ((i / 5) % 2 == 0)
                        topY = 7;
                    else
                    {
                        topY = 10;
                        FormattedText ft = new FormattedText((i/10+1).ToString(), System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Arial"), 10, System.Windows.Media.Brushes.Black);
                        d.DrawText(ft, new System.Windows.Point(i * MillimeterToPixel(1) - ft.Width / 2 + 20, topY + 27));
                    }

                    p.X = i * MillimeterToPixel(1) + 20;
                    p.Y = 25;
                    p2.X = i * MillimeterToPixel(1) + 20;
                    p2.Y = topY + 25;
                    d.DrawLine(pen, p, p2);
                }
                else
                {
                    topY = 5;
                    p.X = i * MillimeterToPixel(1) + 20;
                    p.Y = 25;
                    p2.X = i * MillimeterToPixel(1) + 20;
                    p2.Y = topY + 25;
                    d.DrawLine(pen, p, p2);
                }
                //绘制0
                if (i == 0)
                {
                    topY = 10;
                    //生成文本
                    FormattedText ft = new FormattedText((0).ToString(), System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Arial"), 10, System.Windows.Media.Brushes.Black);
                    d.DrawText(ft, new System.Windows.Point((i - 1) * MillimeterToPixel(1) - ft.Width / 2 + 20, topY + 27));
                    p.X = (i - 1) * MillimeterToPixel(1) + 20;
                    p.Y = 25;
                    p2.X = (i - 1) * MillimeterToPixel(1) + 20;
                    p2.Y = topY + 25;
                    d.DrawLine(pen, p, p2);

                    _startVar = p.X;
                }

                // Stops once the next tick would pass Width − 40, leaving the right end unmarked.
                // For example, at 3.78 px/mm and Width 400 the last tick drawn is i = 95, because
                // 96 × 3.78 ≈ 362.9 exceeds 360.
                if ((i + 1) * MillimeterToPixel(1) > Width - 40)
                    break;
            }
        }

        /// <summary>
        /// 绘制三角尺图形
        /// </summary>
        /// <param name="d"></param>
        public void DrawTriRuler(System.Windows.Media.DrawingContext d, double angle = 45)
        {
            //绘制标尺背景图
            Point pTopleft = new Point(0, 25);
            Point pTopright = new Point(this.Width, 25);
            Point pBottomRight = new Point(0, 25);
            // The triangle's longest side lies along y 25. At 45° the third corner is (W/2, W/2 +
            // 25). Otherwise it is (0.75W, √3/4·W + 25), giving 30° at the left corner, 60° at the
            // right and a right angle below. For W = 400 that corner is (300, ≈198.2).
            if (angle == 45)
            {
                pBottomRight.X = this.Width / 2;
                pBottomRight.Y = pBottomRight.X + 25;
            }
            else
            {
                pBottomRight.X = this.Width * 0.75;
                pBottomRight.Y = this.Width * Math.Sqrt(3) / 4 + 25;
            }
            // Removes at most one Path from gg, the first one found, before the triangle is drawn.
            for (int i = 0; i < gg.Children.Count; i++)
            {
                if (gg.Children[i].GetType() == typeof(System.Windows.Shapes.Path))
                {
                    gg.Children.RemoveAt(i);
                    break;
                }
            }
            System.Windows.Shapes.Path RulerPath = new System.Windows.Shapes.Path()
            {
                Data = new System.Windows.Media.PathGeometry
                {
                    Figures = new System.Windows.Media.PathFigureCollection
                    {
                        new System.Windows.Media.PathFigure
                        {
                            StartPoint = pTopleft,
                            IsClosed = true,
                            Segments = new System.Windows.Media.PathSegmentCollection
                            {
                                new System.Windows.Media.LineSegment(pTopright, false),
                                new System.Windows.Media.LineSegment(pBottomRight, false)
                            }
                        },
                    }
                },
                Fill = BackBrush
            };
            d.DrawGeometry(BackBrush, null, RulerPath.Data);

            Point p = new Point();
            Point p2 = new Point();
            double topY = 5;
            // Uses the same tick layout as the straight ruler, but offset 40 px instead of 20, and
            // the loop stops once the next tick would pass Width − 60.
            for (int i = 0; i < this.Width; i++)
            {
                if (i % 5 == 4)
                {
                    if ((i / 5) % 2 == 0)
                        topY = 7;
                    else
                    {
                        topY = 10;
                        FormattedText ft = new FormattedText((i/10+1).ToString(), System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Arial"), 10, System.Windows.Media.Brushes.Black);
                        // Centimetre labels are centred at +40, on their ticks.
                        d.DrawText(ft, new System.Windows.Point(i * MillimeterToPixel(1) - ft.Width / 2 + 40, topY + 2 + 25));
                        p.X = i * MillimeterToPixel(1) + 40;
                        p.Y = 25;
                        p2.X = i * MillimeterToPixel(1) + 40;
                        p2.Y = topY + 25;
                        d.DrawLine(pen, p, p2);
                    }

                    p.X = i * MillimeterToPixel(1) + 40;
                    p.Y = 25;
                    p2.X = i * MillimeterToPixel(1) + 40;
                    p2.Y = topY + 25;
                    d.DrawLine(pen, p, p2);
                }
                else
                {
                    topY = 5;
                    p.X = i * MillimeterToPixel(1) + 40;
                    p.Y = 25;
                    p2.X = i * MillimeterToPixel(1) + 40;
                    p2.Y = topY + 25;
                    d.DrawLine(pen, p, p2);
                }
                //绘制0
                if (i == 0)
                {
                    topY = 10;
                    //生成文本
                    FormattedText ft = new FormattedText((0).ToString(), System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Arial"), 10, System.Windows.Media.Brushes.Black);
                    d.DrawText(ft, new System.Windows.Point((i - 1) * MillimeterToPixel(1) - ft.Width / 2 + 40, topY + 2 + 25));
                    p.X = (i - 1) * MillimeterToPixel(1) + 40;
                    p.Y = 25;
                    p2.X = (i - 1) * MillimeterToPixel(1) + 40;
                    p2.Y = topY + 25;
                    d.DrawLine(pen, p, p2);

                    _startVar = p.X;
                }

                if ((i + 1) * MillimeterToPixel(1) > Width - 60)
                    break;
            }
        }

        /// <summary>
        /// For the protractor type, a fixed 500 × 330 Protractor is added to g on load, since
        /// OnRender draws nothing for that type. The angle label is set here as well as in the
        /// Angle setter, so it shows the current angle even if Angle was never assigned.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_tooltype == Common.ToolType.Protrator)
            {
                Protractor pro = new Protractor();
                pro.Width = 500;
                pro.Height = 330;
                g.Children.Add(pro);
            }
            tbAngle.Text = this.FindResource("Angle")?.ToString() + "：" + angle;
        }

        #region 移动比例尺
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // e.Source identifies which named element started the press. The stored point is
            // relative to g, the same space g_MouseMove uses.
            if (e.Source == TbResize)
                mouseDownState = 1;
            else if (e.Source == TbRomote)
                mouseDownState = 2;
            else
                mouseDownState = 0;
            MousedownPoint.X = e.GetPosition(g).X;
            MousedownPoint.Y = e.GetPosition(g).Y;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 控件旋转角度
        /// </summary>
        double angle;
        /// <summary>
        /// 控件旋转角度
        /// </summary>
        public double Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
                RotateTransform myRotateTransform1 = new RotateTransform();
                myRotateTransform1.CenterX = 0;
                myRotateTransform1.CenterY = 25;
                myRotateTransform1.Angle = angle;
                // Each set replaces RenderTransform with a fresh rotation about (0, 25), the
                // top-left corner of the drawn body, so angles are absolute, not cumulative.
                this.RenderTransform = myRotateTransform1;
                tbAngle.Text = this.FindResource("Angle")?.ToString() + "：" + angle;
            }
        }

        /// <summary>
        /// 控件大小（即尺子为和为三角尺：长度为直角边长；为三棱尺：尺长；为量角器：半径）
        /// </summary>
        public double ToolWidth
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
                // Height follows from the width for each type. It is 105 for the ruler (body band
                // 25 to 105). For both set squares it is W/2 + 25, which covers the 45° corner and
                // the lower 30° one (√3/4·W ≈ 0.433W). For the protractor it is W/2. Any other
                // type keeps its current height.
                switch (_tooltype)
                {
                    case Common.ToolType.Protrator:
                        this.Height = value * 0.5;
                        break;
                    case Common.ToolType.StrangeRuler:
                        this.Height = 105;
                        break;
                    case Common.ToolType.TriRuler:
                        this.Height = value * 0.5 + 25;
                        break;
                    case Common.ToolType.TriRuler2:
                        this.Height = value * 0.5 + 25;
                        break;
                }
            }
        }

        /// <summary>
        /// Set by the drawing methods to the x of the zero tick; it stays 0 until the first render.
        /// </summary>
        private double _startVar;
        public double StartValue
        {
            get { return _startVar; }
        }
        #endregion

        public System.Windows.Point EndPoint
        {
            get { return _endPoint2; }
        }
        private void g_MouseMove(object sender, MouseEventArgs e)
        {
            Point p1 = e.GetPosition(g);
            StackPanel el = null;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The pointer x is clamped so it never falls left of the zero tick.
                double movelen = p1.X < _startVar ? _startVar : p1.X;
                if (mouseDownState == 4)//smalllinecontrol移动
                {
                    // The end point sits 13 px right of the clamped pointer x.
                    this._endPoint2 = new Point(movelen + 13, 0);
                }
                if (el == null) return;
                el.Margin = new Thickness(movelen - el.ActualWidth / 2, 0, 0, 0);
            }
        }

        private void g_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing anywhere in g clears the pressed-part state.
            mouseDownState = 0;
        }

        /// <summary>
        /// Requires the parent to be a Panel; the control removes itself from that panel's
        /// children.
        /// </summary>
        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Panel).Children.Remove(this);
        }
    }
}
