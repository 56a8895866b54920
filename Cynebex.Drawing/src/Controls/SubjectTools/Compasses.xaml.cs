/*
 * Implements an on-screen compass with two legs that can each be swung by dragging. A mouse press
 * records which handle was hit and that leg's current angle. LeftMovePoint and RightMovePoint turn
 * the drag into a clamped leg angle and recompute the leg tip from TopPoint. They then refresh the
 * radius, shown as the tip-to-tip distance in centimetres. RotateAngle turns the whole control
 * around the left tip and shows its angle in whole degrees. Closing removes the control from its
 * panel and detaches the mouse handler.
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
    public partial class Compasses : UserControl, IDisposable
    {
        /// <summary>
        /// Which part the press started on: 0 for the centre or anything else, 1 for the left leg,
        /// 2 for the right leg, 3 for the rotate button, 4 for the self-rotate button.
        /// </summary>
        public int MousedownState = 0;
        public Point MousedownPoint;

        /// <summary>
        /// Left leg tip, starting equal to TopPoint and moved by LeftMovePoint; RotateAngle pivots
        /// the whole control around it.
        /// </summary>
        public Point LeftCent = new Point(274, 360);

        private bool _IsSelected;

        private double _rotateAngle = 0;

        public Point TopPoint;
        public Point RightPoint;
        public Point WritePoint;
        /// <summary>
        /// Leg angles captured at mouse down, so a drag adds to where the leg already was instead
        /// of starting from zero.
        /// </summary>
        private double lastLeftAngle = 0;
        private double lastRightAngle = 30;

        public Compasses()
        {
            InitializeComponent();
            TopPoint = new Point();
            TopPoint.X = 274;
            TopPoint.Y = 360;
            RightPoint = RotateAnglePoint(-30);
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The press position in g's coordinates is the drag origin both move methods measure
            // from, so this handler must run before them.
            MousedownPoint.X = e.GetPosition(g).X;
            MousedownPoint.Y = e.GetPosition(g).Y;
            if (e.Source == PCenter)
                MousedownState = 0;
            else if (e.Source == Eleft)
            {
                MousedownState = 1;
                lastLeftAngle = Rleft.Angle;
            }
            else if (e.Source == Eright)
            {
                MousedownState = 2;
                lastRightAngle = Rright.Angle;
            }
            else if (e.Source == TbRotate)
                MousedownState = 3;
            else if (e.Source == TbRotateSelf)
                MousedownState = 4;
            else
                MousedownState = 0;

        }
        #region PropertyChangeAndRotate

        public double LeftAngle
        {
            get { return Rleft.Angle; }
            set
            {
                Rleft.Angle = value;
            }
        }


        public double RightAngle
        {
            get { return Rright.Angle; }
            set
            {
                Rright.Angle = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
            }
        }

        public double RotateAngle
        {
            get
            {
                return _rotateAngle;
            }
            set
            {
                _rotateAngle = value;
                RotateTransform rt = new RotateTransform()
                {
                    CenterX = LeftCent.X,
                    CenterY = LeftCent.Y,
                    Angle = value
                };
                this.RenderTransform = rt;
                // Removes whole turns by truncating division: 725 gives rr 2 and shows 5, and the
                // +0.5 rounds positive fractions, so 5.6 shows 6.
                double ang = _rotateAngle;
                int rr = (int)(_rotateAngle / 360);
                ang = ang - rr * 360;
                TxtAngle.Text = this.FindResource("Angle")?.ToString() + "：" + ((int)(ang + 0.5)).ToString();                
            }
        }

        public Point RotateAnglePoint(double angle)
        {
            Point p;
            p = new Point();
            Matrix mtx = Matrix.Identity;
            // Rotates TopPoint by angle degrees about the fixed point (274,86); the result is the
            // tip of the leg at that angle.
            mtx.RotateAt(angle, 274, 86);
            p.X = (int)p.X;
            p.Y = (int)p.Y;

            p = TopPoint * mtx;
            return p;
        }

        public void LeftMovePoint(double x, double y)
        {
            Point p2 = new Point(x, y);
            // MyMath.GetAngle measures the drag from MousedownPoint to the pointer around
            // (274,120). That angle is added to the angle at press time and clamped to 0..90, so a
            // start of 80 plus a drag of 20 gives 90.
            double ang = MyMath.GetAngle(new Point(274, 120), MousedownPoint, p2);
            if (lastLeftAngle + ang < 0)
                LeftAngle = 0;
            else if (lastLeftAngle + ang > 90)
                LeftAngle = 90;
            else
                LeftAngle = lastLeftAngle + ang;
            // The tip must follow the new angle before GetWidth measures the distance.
            LeftCent = RotateAnglePoint(LeftAngle);
            TxtWidth.Text = this.FindResource("Radius")?.ToString() + ":" + GetWidth();
        }

        private string GetWidth()
        {
            // Tip-to-tip pixel distance divided by the pixel length of 10 mm gives centimetres; a
            // distance of three such lengths prints "3.0cm".
            return (MyMath.GetPointsLenth(LeftCent, RightPoint) / ControlTool.MillimeterToPixel(10)).ToString("#0.0") + "cm";
        }

        public void RightMovePoint(double x, double y)
        {
            Point p2 = new Point(x, y);
            double ang = MyMath.GetAngle(new Point(274, 120), MousedownPoint, p2);
            // The right leg is kept on the other side: its angle is clamped to -90..0, so a start
            // of -30 plus a drag of 50 gives 0.
            if (lastRightAngle + ang > 0)
                RightAngle = 0;
            else if (lastRightAngle + ang < -90)
                RightAngle = -90;
            else
                RightAngle = lastRightAngle + ang;
            RightPoint = RotateAnglePoint(RightAngle);
            TxtWidth.Text = this.FindResource("Radius")?.ToString() + ":" + GetWidth();

        }
        #endregion

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    g.MouseDown -= Grid_MouseDown;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the radius between the initial tips and an angle of 0 before any rotation.
            TxtWidth.Text = this.FindResource("Radius")?.ToString() + ":" + GetWidth();
            TxtAngle.Text = this.FindResource("Angle")?.ToString() + "：" + (0).ToString();
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            (Parent as Panel).Children.Remove(this as UIElement);
            // The control leaves its parent Panel first, then Dispose detaches the MouseDown
            // handler.
            Dispose();
        }
    }
}
