/*
 * Code-behind for an element overlay that exposes a border width, a stored size-change mode and a
 * rotation angle. Setting Angle replaces the control's render transform with a rotation about a
 * computed center.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Controls.CustomControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Drawing.Controls.UserControls
{
    public partial class ElementModifyer : UserControl
    {
        /// <summary>
        /// The getter returns the laid-out ActualWidth, but the setter writes the requested Width.
        /// A value read right after a set can differ until layout runs.
        /// </summary>
        public double DashWidth
        {
            get { return this.RecBoader.ActualWidth; }
            set { RecBoader.Width = value; }
        }

        public ElementModifyer()
        {
            this.InitializeComponent();
        }

        private Common.SizeChangeMode _szMode = Common.SizeChangeMode.Move;
        /// <summary>
        /// Only stores the mode. Nothing shown here reacts when it changes.
        /// </summary>
        public SizeChangeMode scMode
        {
            get
            {
                return _szMode;
            }
            set
            {
                _szMode = value;
            }
        }



        private void Decorate_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Decorate_TouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {

        }


        double angle;
        public double Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
                // The center leaves 30 units out of the width. For example, with ActualWidth 130
                // and ActualHeight 80 the rotation turns about (50, 40).
                double _cx = (this.ActualWidth - 30) / 2;
                double _cy = this.ActualHeight / 2;
                RotateTransform it = new RotateTransform()
                {
                    CenterX = _cx,
                    CenterY = _cy,
                    Angle = angle
                };
                // Assigns a new transform, so any earlier RenderTransform on this control is
                // discarded.
                this.RenderTransform = it;
            }
        }
    }
}
