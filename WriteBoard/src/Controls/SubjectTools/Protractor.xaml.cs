/*
 * Shows a protractor with two draggable arms, red and blue, pivoting at (300,300) and starting
 * from the baseline endpoint (12,300). The nested PathProtrator grid draws the dial. A press
 * records a mode and a grab offset, and RedMovePoint or BlueMovePoint turns a pointer position
 * into an arm angle clamped to 0..180. Each move rebuilds that arm's endpoint at radius 288 and
 * repositions the angle label between the arms. btnAdd_Click rotates both endpoints by the
 * control's own rotation, shifts them into window coordinates and passes them with the centre to
 * the board window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Ink;
using WriteBoard.Common;
using WriteBoard.Core;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.SubjectTools
{
    /// <summary>
    /// 量角器
    /// </summary>
    public partial class Protractor : UserControl
    {
        double _rotateAngle;
        public Protractor()
        {
            InitializeComponent();

            // The dial drawing is added in code as a child of g, alongside the elements declared
            // in markup.
            g.Children.Add(new PathProtrator());
        }

        //当按下状态：1，按下blue，2，按下red，3，按下缩放，4，按下旋转
        public int MousedownState = 0;
        public Point MousedownPoint = new Point();

        public double RedAngle
        {
            get { return this.RotateRed.Angle; }
            set { this.RotateRed.Angle = value; }
        }
        public double BlueAngle
        {
            get { return this.RotateBlue.Angle; }
            set { this.RotateBlue.Angle = value; }
        }
        public double RotateAngle
        {
            get { return _rotateAngle; }
            set
            {
                _rotateAngle = value;
                // Rotates the whole control about (300,300), the arm pivot. btnAdd_Click applies
                // the same angle about the same point to map the arm endpoints.
                RotateTransform t = new RotateTransform()
                {
                    CenterX = 300,
                    CenterY = 300,
                    Angle = value
                };
                this.RenderTransform = t;
            }
        }
        //鼠标左键按下
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MousedownPoint.X = e.GetPosition(this.g).X;
            MousedownPoint.Y = e.GetPosition(this.g).Y;
            if (e.Source == this.BlueEllipse)
            {
                MousedownState = 1;
                // For the arm handles, the press point is replaced by the position inside the
                // handle. The move methods subtract this grab offset, so the handle does not jump
                // to the pointer.
                MousedownPoint.X = e.GetPosition(this.BlueEllipse).X;
                MousedownPoint.Y = e.GetPosition(this.BlueEllipse).Y;
            }
            else if (e.Source == this.RedEllipse)
            {
                MousedownState = 2;
                MousedownPoint.X = e.GetPosition(this.RedEllipse).X;
                MousedownPoint.Y = e.GetPosition(this.RedEllipse).Y;
            }
            else if (e.Source == this.TbScale)
            {
                MousedownState = 3;
            }
            else if (e.Source == this.TbRotate)
            {
                MousedownState = 4;
            }
            else
            {
                MousedownState = 0;
            }
        }
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// 记录红色矢量方向上的点
        /// </summary>
        public Point RedPoint = new Point(12, 300);
        /// <summary>
        /// 通过x,y移动红色矢量
        /// </summary>
        /// <param name="x">圆心的x坐标</param>
        /// <param name="y">圆心的y坐标</param>
        public void RedMovePoint(double x, double y)
        {
            // Adds 12 to the given position and removes the grab offset recorded at press time.
            Point p = new Point(x + 12 - MousedownPoint.X, y + 12 - MousedownPoint.Y);
            // Capping Y at the baseline height keeps the point on or above the baseline, so the
            // arm stays in the upper half.
            if (p.Y > 300)
                p.Y = 300;
            Point m = new Point(300, 300);
            // Measures the angle from the left baseline point (12,300) around the centre, then
            // clamps it to 0..180.
            double tempAngle = MyMath.GetAngle180(m, p, new Point(12, 300));
            if (tempAngle < 0)
                tempAngle = 0;
            if (tempAngle > 180)
                tempAngle = 180;
            this.RedAngle = tempAngle;
            // The endpoint is rebuilt by rotating (12,300) about the centre. It therefore always
            // lies at radius 288, however far the pointer is.
            this.RedPoint = MyMath.PointRotate(m, new Point(12, 300), this.RedAngle);
            MoveLabAngle();
        }
        /// <summary>
        /// 记录蓝色矢量方向上的点
        /// </summary>
        public Point BluePoint = new Point(300, 12);
        /// <summary>
        /// 通过x,y移动蓝色矢量
        /// </summary>
        /// <param name="x">圆心的x坐标</param>
        /// <param name="y">圆心的y坐标</param>
        public void BlueMovePoint(double x, double y)
        {
            // Same steps as RedMovePoint, applied to the blue arm and BluePoint.
            Point p = new Point(x + 12 - MousedownPoint.X, y + 12 - MousedownPoint.Y);
            if (p.Y > 300)
                p.Y = 300; ;
            Point m = new Point(300, 300);
            double tempAngle = MyMath.GetAngle180(m, p, new Point(12, 300));
            if (tempAngle < 0)
                tempAngle = 0;
            if (tempAngle > 180)
                tempAngle = 180;
            this.BlueAngle = tempAngle;
            this.BluePoint = MyMath.PointRotate(m, new Point(12, 300), this.BlueAngle);
            MoveLabAngle();
        }
        private void MoveLabAngle()
        {
            // Atan2 gives each arm's direction from the centre, and the sine and cosine give unit
            // vectors along each arm.
            double aBlue = Math.Atan2(this.BluePoint.Y - 300, this.BluePoint.X - 300);
            double bBlue = Math.Sin(aBlue);
            double zBlue = Math.Cos(aBlue);
            double aRed = Math.Atan2(this.RedPoint.Y - 300, this.RedPoint.X - 300);
            double bRed = Math.Sin(aRed);
            double zRed = Math.Cos(aRed);
            // p1 and p2 lie 50 pixels out along each arm, and the label is centred on their
            // midpoint. Example: BluePoint (300,12) and RedPoint (12,300) give p1 (300,250) and p2
            // (250,300). The midpoint is (275,275), so the margin is (255,255).
            Point p1 = new Point(300 + 50 * zBlue, 300 + 50 * bBlue);
            Point p2 = new Point(300 + 50 * zRed, 300 + 50 * bRed);
            Point p3 = new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);

            // The text is the absolute angle between the two arms, truncated to a whole degree.
            this.LabAngle.Content = ((int)Math.Abs(MyMath.GetAngle180(new Point(300, 300), BluePoint, RedPoint))).ToString() + "°"
;
            LabAngle.Margin = new Thickness(p3.X - 20, p3.Y - 20, 0, 0);
        }

        /// <summary>
        /// 退出时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Panel).Children.Remove(this);
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Expects the parent to be a Grid whose parent is WinWriteBoard. Otherwise one of the
            // casts yields null and the next line fails.
            WinWriteBoard w = (this.Parent as Grid).Parent as WinWriteBoard;
            // The pivot needs no rotation because it is the rotation centre. Only the control's
            // margin and the window position shift it.
            Point _c = new Point(this.Margin.Left + 300 - w.Left, this.Margin.Top + 300 - w.Top);
            // Applies the control's RotateAngle to each endpoint first, so the reported points
            // match what is drawn on screen.
            Point _r = MyMath.PointRotate(new Point(300, 300), this.RedPoint, this.RotateAngle);
            Point _b = MyMath.PointRotate(new Point(300, 300), this.BluePoint, this.RotateAngle);
            _r.X = _r.X + this.Margin.Left - w.Left;
            _r.Y = _r.Y + this.Margin.Top - w.Top;
            _b.X = _b.X + this.Margin.Left - w.Left;
            _b.Y = _b.Y + this.Margin.Top - w.Top;
            // The points are passed as red endpoint, vertex, blue endpoint.
            w.AddAngle(_r, _c, _b);
        }
        public class PathProtrator : Grid
        {

            public override string ToString()
            {
                return base.ToString();
            }
            readonly Pen pen = new Pen(Brushes.Black, 1);
            /// <summary>
            /// The dial is drawn about centre (300,300), since 250+50 and 200+100 both equal 300.
            /// Each degree k from 0 to 180 uses cos and sin to go from the left end over the top.
            /// Example: k=0 places the outer tick at (60,300)-(50,300), and k=90 places it at the
            /// top.
            /// </summary>
            protected override void OnRender(DrawingContext dc)
            {
                //坐标刻度
                for (int k = 0; k <= 180; k++)
                {
                    double o = Math.Cos(k * Math.PI / 180);
                    double s = Math.Sin(k * Math.PI / 180);
                    LineGeometry l = new LineGeometry();

                    // Outer scale ticks run inward from radius 250. Ordinary degrees get 10 pixels
                    // and every fifth degree gets 20.
                    if (k % 5 != 0)
                    {
                        l.StartPoint = new Point(250 - 240 * o + 50, 200 - 240 * s + 100);
                        l.EndPoint = new Point(250 - 250 * o + 50, 200 - 250 * s + 100);
                    }
                    else
                    {
                        l.StartPoint = new Point(250 - 230 * o + 50, 200 - 230 * s + 100);
                        l.EndPoint = new Point(250 - 250 * o + 50, 200 - 250 * s + 100);
                    }
                    dc.DrawGeometry(null, pen, l);
                    LineGeometry ll = new LineGeometry();

                    // Inner scale ticks run outward from radius 150, with the same 10- and
                    // 20-pixel lengths.
                    if (k % 5 != 0)
                    {
                        ll.StartPoint = new Point(250 - 160 * o + 50, 200 - 160 * s + 100);
                        ll.EndPoint = new Point(250 - 150 * o + 50, 200 - 150 * s + 100);
                    }
                    else
                    {
                        ll.StartPoint = new Point(250 - 170 * o + 50, 200 - 170 * s + 100);
                        ll.EndPoint = new Point(250 - 150 * o + 50, 200 - 150 * s + 100);
                    }
                    dc.DrawGeometry(null, pen, ll);
                    // Every 20 degrees two numbers are drawn: k at radius 220 and 180-k at radius
                    // 180. That puts 0 on the outer ring and 180 on the inner ring at the left
                    // end.
                    if (k % 20 == 0)
                    {
                        //常见度数
                        Point _p = new Point(250 - 220 * o + 50, 250 - 220 * s + 50);


                        FormattedText _f = new FormattedText(k.ToString(), System.Globalization.CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black);

                        double _x1 = _p.X - _f.Width / 2;
                        double _y1 = _p.Y - _f.Height / 2;
                        // Each number is rotated by k-90 about its own centre so it lies along the
                        // radius. Pop restores the context before the next draw.
                        dc.PushTransform(new RotateTransform(k - 90, _x1 + _f.Width / 2, _y1 + _f.Height / 2));
                        dc.DrawText(_f, new Point(_x1, _y1));
                        dc.Pop();

                        Point _p2 = new Point(250 - 180 * o + 50, 250 - 180 * s + 50);


                        FormattedText _f2 = new FormattedText((180 - k).ToString(), System.Globalization.CultureInfo.CurrentCulture,
                            FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black);

                        double _x2 = _p2.X - _f2.Width / 2;
                        double _y2 = _p2.Y - _f2.Height / 2;
                        dc.PushTransform(new RotateTransform(k - 90, _x2 + _f2.Width / 2, _y2 + _f2.Height / 2));
                        dc.DrawText(_f2, new Point(_x2, _y2));
                        dc.Pop();
                    }

                }
            }
        }

    }
}
