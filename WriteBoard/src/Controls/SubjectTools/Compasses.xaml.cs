/*
 * Drives an on-screen compass. A press on the grid picks a mode and remembers the press point and
 * the current angle of the pressed leg. The two move methods then turn a later pointer position
 * into a clamped leg angle. Each leg angle also moves that leg's tip point by rotating TopPoint
 * about (274,86), and GetWidth reports the tip-to-tip distance in centimetres. RotateAngle turns
 * the whole control around the left tip and shows the angle, and closing removes the control from
 * its parent panel and unhooks the grid's press handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.SubjectTools
{
    /// <summary>
    /// Compasses.xaml 的交互逻辑
    /// </summary>
    public partial class Compasses : UserControl, IDisposable
    {
        public Compasses()
        {
            InitializeComponent();
            // TopPoint must be set before RotateAnglePoint runs, because that method rotates
            // TopPoint. RightPoint therefore starts as TopPoint turned -30 degrees about (274,86).
            TopPoint = new Point()
            {
                X = 274,
                Y = 360
            };
            RightPoint = this.RotateAnglePoint(-30);
        }
        //当前选中状态： 0容器，1左手柄，2右手撑，3旋转，4自转
        public int MousedownState = 0;
        /// <summary>
        /// Press position relative to grid g. The move methods measure their angle change from this
        /// point, so it must be set by a press before any drag.
        /// </summary>
        public Point MousedownPoint = new Point();

        //处理按下事件，根据按下的元素设置状态
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MousedownPoint.X = e.GetPosition(this.g).X;
            MousedownPoint.Y = e.GetPosition(this.g).Y;
            // Each branch maps the pressed element to a mode. Anything unrecognised falls back to
            // 0, the same mode as the centre element.
            if (e.Source == this.PCenter)
            {
                MousedownState = 0;

            }
            else if (e.Source == this.Eleft)
            {
                MousedownState = 1;
                // Snapshot of the leg angle at press time. LeftMovePoint adds the drag delta to
                // this value rather than to the live angle, so the angle does not compound on
                // every move.
                lastLeftAngle = this.Rleft.Angle;
            }
            else if (e.Source == this.Eright)
            {
                MousedownState = 2;
                lastRightAngle = this.Rright.Angle;
            }
            else if (e.Source == this.TbRotate)
            {
                MousedownState = 3;
            }
            else if (e.Source == this.TbRotateSelf)
            {
                MousedownState = 4;
            }
            else
            {
                MousedownState = 0;
            }
        }
        //左边角度
        public double LeftAngle
        {
            get { return this.Rleft.Angle; }
            set { this.Rleft.Angle = value; }
        }
        //右边角度
        public double RightAngle
        {
            get { return this.Rright.Angle; }
            set { this.Rright.Angle = value; }
        }
        //是否被选中
        bool _IsSelected = false;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; }
        }
        double _rotateAngle;
        //上方旋转角度
        public double RotateAngle
        {
            get { return _rotateAngle; }
            set
            {
                _rotateAngle = value;
                // The rotation centre is LeftCent, so the control pivots around the left tip,
                // wherever the last left drag left it.
                RotateTransform t = new RotateTransform()
                {
                    CenterX = this.LeftCent.X,
                    CenterY = this.LeftCent.Y,
                    Angle = value
                };
                this.RenderTransform = t;
                // Strips whole turns by integer truncation, then rounds by adding 0.5 and
                // truncating. Example: 725.6 gives 725.6 - 2*360 = 5.6, and (int)6.1 shows 6.
                double temValue = this._rotateAngle;
                int temValue2 = (int)(this._rotateAngle / 360);
                temValue = temValue - (temValue2 * 360);

                TxtAngle.Text = this.FindResource("Angle") + "：" + ((Int32)(temValue + 0.5)).ToString();
            }
        }

        /// <summary>
        /// (274,360)指针为当前坐标
        /// </summary>
        public Point TopPoint;

        /// <summary>
        /// 左侧铅笔头的位置
        /// </summary>
        public Point LeftCent = new Point(274, 360);

        /// <summary>
        /// 右侧铅笔头的位置
        /// </summary>
        public Point RightPoint;

        /// <summary>
        /// 根据角度旋转(旋转以274,86为中心的坐标)
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public Point RotateAnglePoint(double angle)
        {
            Point _p = new Point();
            Matrix m = Matrix.Identity;
            // Rotates TopPoint about (274,86). An angle of 0 returns TopPoint, (274,360), which is
            // also LeftCent's starting value.
            m.RotateAt(angle, 274, 86);
            _p.X = (int)_p.X;
            _p.Y = (int)_p.Y;
            _p = this.TopPoint * m;
            return _p;
        }


        /// <summary>
        /// 记录鼠标按下位置
        /// </summary>
        public Point WritePoint;
        /// <summary>
        /// 记录鼠标左键按下并移动后左角度值
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        double lastLeftAngle = 0;
        public void LeftMovePoint(double x, double y)
        {
            Point _p = new Point(x, y);

            Point _o = new Point(274, 120);
            double tAngle = WriteBoard.Common.Utility.MyMath.GetAngle(_o, MousedownPoint, _p);
            // The new angle is the press-time angle plus the drag delta, clamped to 0..90.
            // Example: 80 + 15 = 95 becomes 90.
            if (lastLeftAngle + tAngle < 0)
                this.LeftAngle = 0;
            else if (lastLeftAngle + tAngle > 90)
                this.LeftAngle = 90;
            else
                this.LeftAngle = lastLeftAngle + tAngle;
            // The left tip follows the new angle. The radius text is refreshed afterwards because
            // it depends on this point.
            this.LeftCent = this.RotateAnglePoint(LeftAngle);
            TxtWidth.Text = this.FindResource("Radius") + ":" + GetWidth();
        }

        /// <summary>
        /// 拖动计算半径
        /// </summary>
        /// <returns></returns>
        private string GetWidth()
        {
            double re = WriteBoard.Common.Utility.MyMath.GetPointsLenth(this.LeftCent, this.RightPoint);
            // Divides the pixel distance by the pixel length of 10 mm, giving centimetres with one
            // decimal. A distance equal to twice that length shows "2.0cm".
            return (re / ControlTool.MillimeterToPixel(10)).ToString("#0.0") + "cm";
        }

        /// <summary>
        /// 记录鼠标右键按下并移动后角度值
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        double lastRightAngle = 30;
        public void RightMovePoint(double x, double y)
        {
            Point _p = new Point(x, y);
            Point _o = new Point(274, 120);
            double tAngle = WriteBoard.Common.Utility.MyMath.GetAngle(_o, MousedownPoint, _p);
            // The right leg's range is mirrored to -90..0. Any sum above 0 snaps to 0, and any sum
            // below -90 snaps to -90.
            if (lastRightAngle + tAngle > 0)
                this.RightAngle = 0;
            else if (lastRightAngle + tAngle < -90)
                this.RightAngle = -90;
            else
                this.RightAngle = lastRightAngle + tAngle;

            // RightPoint is recomputed, so GetWidth measures the updated tip distance.
            this.RightPoint = this.RotateAnglePoint(RightAngle);
            TxtWidth.Text = this.FindResource("Radius") + ":" + GetWidth();
        }
        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated Dispose calls do nothing after the first.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Only a disposing call detaches the grid press handler.
                    g.MouseDown -= Grid_MouseDown;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入上面的 Dispose(bool disposing) 中。
            Dispose(true);
        }
        #endregion
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TxtWidth.Text = this.FindResource("Radius") + ":" + GetWidth();
            // The initial angle text is fixed at 0 instead of being derived from RotateAngle.
            TxtAngle.Text = this.FindResource("Angle") + "：" + ((Int32)(0)).ToString();
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Panel).Children.Remove(this);
            // The control is detached from its parent panel before Dispose. This needs Parent to
            // be a Panel when the button is clicked.
            this.Dispose();
        }
    }

}
