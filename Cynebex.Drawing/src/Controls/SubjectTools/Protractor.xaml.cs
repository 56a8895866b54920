/*
 * Shows a draggable semicircular protractor with two arms and reports the angle between them. The
 * nested grid paints a double degree scale around the vertex at (300,300), and the control also
 * rotates around that point. A press on an arm's handle stores the grab offset inside the handle.
 * RedMovePoint or BlueMovePoint then turn pointer positions into an arm angle in 0..180, store the
 * arm's end point and move the angle label. btnAdd maps the vertex and both arm ends into the
 * parent board's coordinates and passes them to its AddAngle.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.SubjectTools
{
    public partial class Protractor : UserControl
    {
        public class PathProtrator : Grid
        {
            public override string ToString()
            {
                return base.ToString();
            }

            private readonly Pen pen = new Pen(Brushes.Black, 1);

            protected override void OnRender(DrawingContext dc)
            {
                // One pass per degree from 0 to 180. Both rings are centred on (300,300), since
                // 250+50 and 200+100 give that point. Because x is subtracted, 0° lies at the left
                // end and 90° at the top.
                for (int i = 0; i <= 180; i++)
                {
                    double x = Math.Cos(i * Math.PI / 180);
                    double y = Math.Sin(i * Math.PI / 180);
                    LineGeometry lg = new LineGeometry();
                    // Outer ring ticks run inward from radius 250: 10 px long, or 20 px on every
                    // multiple of 5.
                    if (i % 5 != 0)
                    {
                        lg.StartPoint = new Point(250 - 240 * x + 50, 200 - 240 * y + 100);
                        lg.EndPoint = new Point(250 - 250 * x + 50, 200 - 250 * y + 100);
                    }
                    else
                    {
                        lg.StartPoint = new Point(250 - 230 * x + 50, 200 - 230 * y + 100);
                        lg.EndPoint = new Point(250 - 250 * x + 50, 200 - 250 * y + 100);
                    }
                    dc.DrawGeometry(null, pen, lg);

                    LineGeometry lg2 = new LineGeometry();
                    // Inner ring ticks run outward from radius 150: 10 px long, or 20 px on every
                    // multiple of 5.
                    if (i % 5 != 0)
                    {
                        lg2.StartPoint = new Point(250 - 160 * x + 50, 200 - 160 * y + 100);
                        lg2.EndPoint = new Point(250 - 150 * x + 50, 200 - 150 * y + 100);
                    }
                    else
                    {
                        lg2.StartPoint = new Point(250 - 170 * x + 50, 200 - 170 * y + 100);
                        lg2.EndPoint = new Point(250 - 150 * x + 50, 200 - 150 * y + 100);
                    }
                    dc.DrawGeometry(null, pen, lg2);
                    // Every 20 degrees two labels are drawn: the outer one at radius 220 reads i,
                    // and the inner one at radius 180 reads 180 - i, so the two scales count in
                    // opposite directions.
                    if (i % 20 == 0)
                    {
                        Point LabPoint = new Point(250 - 220 * x + 50, 250 - 220 * y + 50);
                        var ft = new FormattedText((i).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black);
                        double top = LabPoint.Y - ft.Height / 2;
                        double left = LabPoint.X - ft.Width / 2;
                        // Each label is turned by i - 90 about its own centre so it stands along
                        // the radius; at i = 0 the label sits at (80,300) and is turned -90
                        // degrees.
                        dc.PushTransform(new RotateTransform(i - 90, left + ft.Width / 2, top + ft.Height / 2));
                        dc.DrawText(ft, new Point(left, top));
                        dc.Pop();

                        Point LabPoint2 = new Point(250 - 180 * x + 50, 250 - 180 * y + 50);
                        var ft2 = new FormattedText((180 - i).ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 12, Brushes.Black);
                        double top2 = LabPoint2.Y - ft2.Height / 2;
                        double left2 = LabPoint2.X - ft2.Width / 2;
                        dc.PushTransform(new RotateTransform(i - 90, left2 + ft2.Width / 2, top2 + ft2.Height / 2));
                        dc.DrawText(ft2, new Point(left2, top2));
                        dc.Pop();
                    }
                }
            }
        }

        public int MousedownState = 0;
        public Point MousedownPoint;

        /// <summary>
        /// Arm end points in control coordinates, 288 px from the vertex: red lies along the left
        /// half of the baseline and blue points straight up.
        /// </summary>
        public Point RedPoint = new Point(12,300);
        public Point BluePoint = new Point(300,12);



        public double RedAngle
        {
            get { return RotateRed.Angle; }
            set { RotateRed.Angle = value; }
        }
        public double BlueAngle
        {
            get { return RotateBlue.Angle; }
            set { RotateBlue.Angle = value; }
        }

        private double _rotateAngle = 0;

        public double RotateAngle
        {
            get
            {
                return _rotateAngle;
            }
            set
            {
                _rotateAngle = value;
                // The pivot is the vertex, so the vertex stays fixed on screen; btnAdd_Click
                // relies on this when it leaves the vertex unrotated.
                RotateTransform rt = new RotateTransform() { CenterX = 300, CenterY = 300, Angle = value };
                this.RenderTransform = rt;
            }
        }
        public Protractor()
        {
            InitializeComponent();
            // The scale is the last child of g, so it draws over earlier siblings with equal
            // ZIndex.
            g.Children.Add(new PathProtrator());
        }



        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MousedownPoint.X = e.GetPosition(g).X;
            MousedownPoint.Y = e.GetPosition(g).Y;
            if (e.Source == BlueEllipse)
            {
                MousedownState = 1;
                // For a handle, the origin is re-read relative to that ellipse, so it holds the
                // grab offset inside the handle instead of a grid position.
                MousedownPoint.X = e.GetPosition(BlueEllipse).X;
                MousedownPoint.Y = e.GetPosition(BlueEllipse).Y;
            }
            else if (e.Source == RedEllipse)
            {
                MousedownState = 2;
                MousedownPoint.X = e.GetPosition(RedEllipse).X;
                MousedownPoint.Y = e.GetPosition(RedEllipse).Y;
            }
            else if (e.Source == TbScale)
                MousedownState = 3;
            else if (e.Source == TbRotate)
                MousedownState = 4;
            else
                MousedownState = 0;
        }


        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
        }

        public void RedMovePoint(double x, double y)
        {
            // Subtracts the grab offset and adds 12 to the pointer position. The point is then
            // kept on or above the baseline y = 300, so the arm cannot drop below the straight
            // edge.
            Point p = new Point(x + 12 - MousedownPoint.X, y + 12 - MousedownPoint.Y);
            if (p.Y > 300) p.Y = 300;
            Point p2 = new Point(300, 300);
            // The angle at the vertex from the left baseline end to the point is clamped to
            // 0..180. The end point is that left end rotated by the same angle around the vertex.
            double ang = MyMath.GetAngle180(p2, p, new Point(12, 300));
            if (ang < 0) ang = 0;
            if (ang > 180) ang = 180;
            RedAngle = ang;
            RedPoint = MyMath.PointRotate(p2, new Point(12, 300), RedAngle);
            MoveLabAngle();
        }

        public void BlueMovePoint(double x, double y)
        {
            // The same steps as RedMovePoint, applied to the blue arm, using the same
            // MousedownPoint.
            Point p = new Point(x + 12 - MousedownPoint.X, y + 12 - MousedownPoint.Y);
            if (p.Y > 300) p.Y = 300;
            Point p2 = new Point(300, 300);
            double ang = MyMath.GetAngle180(p2, p, new Point(12, 300));
            if (ang < 0) ang = 0;
            if (ang > 180) ang = 180;
            BlueAngle = ang;
            BluePoint = MyMath.PointRotate(p2, new Point(12, 300), BlueAngle);
            MoveLabAngle();
        }

        private void MoveLabAngle()
        {
            // These locals are directions in radians from the vertex to each stored arm end; they
            // are separate from the RedAngle and BlueAngle properties.
            double BlueAngle = Math.Atan2(BluePoint.Y - 300, BluePoint.X - 300);
            double Bsin = Math.Sin(BlueAngle);
            double Bcos = Math.Cos(BlueAngle);

            double RedAngle = Math.Atan2(RedPoint.Y - 300, RedPoint.X - 300);
            double Rsin = Math.Sin(RedAngle);
            double Rcos = Math.Cos(RedAngle);


            // Points 50 px out along each arm, whose midpoint puts the label inside the opening.
            // With the initial ends this gives (300,250) and (250,300), midpoint (275,275) and
            // margin (255,255).
            Point Bb = new Point(300 + 50 * Bcos, 300 + 50 * Bsin);
            Point Rb = new Point(300 + 50 * Rcos, 300 + 50 * Rsin);
            Point cc = new Point((Bb.X + Rb.X) / 2, (Bb.Y + Rb.Y) / 2);
            // The text is the whole-degree absolute angle between the arms, and the margin sets
            // the label's top-left 20 px up and left of the midpoint.
            LabAngle.Content = ((int)Math.Abs(MyMath.GetAngle180(new Point(300, 300), BluePoint, RedPoint))).ToString() + "°";
            LabAngle.Margin = new Thickness(cc.X - 20, cc.Y - 20, 0, 0);
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            (Parent as Panel).Children.Remove(this as UIElement);
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Expects the control to sit in a Grid whose parent is a WinWriteBoard.
            var parent = (Parent as Grid).Parent as WinWriteBoard;
            // Vertex in board coordinates: the control-local (300,300) plus the control's own
            // Margin, minus the board's Left and Top.
            Point p2000 = new Point(Margin.Left + 300 - parent.Left, Margin.Top + 300 - parent.Top);
            // Arm ends are rotated by RotateAngle about the vertex to match the RenderTransform,
            // then shifted by the same offset. AddAngle receives the red arm end, the vertex and
            // the blue arm end in that order.
            Point RR = MyMath.PointRotate(new Point(300, 300), RedPoint, RotateAngle);
            Point BB = MyMath.PointRotate(new Point(300, 300), BluePoint, RotateAngle);
            RR.X = RR.X + Margin.Left - parent.Left;
            RR.Y = RR.Y + Margin.Top - parent.Top;
            BB.X = BB.X + Margin.Left - parent.Left;
            BB.Y = BB.Y + Margin.Top - parent.Top;
            parent.AddAngle(RR, p2000, BB);
        }
    }
}
