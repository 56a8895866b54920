/*
 * Code-behind for a decorator placed around an element. It exposes the width of its RecBoader
 * border and stores a SizeChangeMode, which defaults to Move, for callers to read. Setting Angle
 * rotates the whole control about a pivot worked out from its rendered size at that moment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WriteBoard.Common;

namespace WriteBoard.Controls.UserControls
{
    /// <summary>
    /// ElementModifyer.xaml 的交互逻辑
    /// </summary>
    public partial class ElementModifyer : UserControl
    {
        #region 获取尺寸宽度和变动宽度
        private SizeChangeMode _szMode = SizeChangeMode.Move;

        /// <summary>
        /// The getter returns the rendered ActualWidth, while the setter sets the requested Width.
        /// A read straight after a set can return the old width until layout runs again.
        /// </summary>
        public double DashWidth
        {
            get
            {
                return this.RecBoader.ActualWidth;
            }
            set
            {
                this.RecBoader.Width = value;
            }
        }

        public SizeChangeMode scMode
        {
            get
            {
                return this._szMode;
            }
            set
            {
                this._szMode = value;
            }
        }
        #endregion

        #region 获取触控点类型

        private void Decorate_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        private void Decorate_TouchDown(object sender, TouchEventArgs e)
        {

        }

        #endregion


        public ElementModifyer()
        {
            InitializeComponent();
        }

        private double angle = 0;
        public double Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
                // The pivot leaves out a 30-pixel strip on the width. For example, with
                // ActualWidth 230 and ActualHeight 100 the centre is (100, 50). The pivot is not
                // recomputed if the control is later resized.
                double w = (this.ActualWidth - 30) / 2, h = this.ActualHeight / 2;
                RotateTransform rt = new RotateTransform()
                {
                    CenterX = w,
                    CenterY = h,
                    Angle = angle
                };
                // This replaces any RenderTransform set earlier.
                this.RenderTransform = rt;
            }
        }
    }
}
