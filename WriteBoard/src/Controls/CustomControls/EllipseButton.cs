/*
 * Two controls, each adding dependency properties for its template and overriding the default
 * style key. EllipseButton extends Button with text, ellipse visibility and a pressed background,
 * and EllipseRadio extends RadioButton with an ellipse width.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WriteBoard.Controls.CustomControls
{
    public class EllipseButton : Button
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(EllipseButton), new PropertyMetadata(""));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Visible by default.
        /// </summary>
        public static readonly DependencyProperty EllipseVisibilityProperty =
            DependencyProperty.Register("EllipseVisibility", typeof(Visibility), typeof(EllipseButton), new PropertyMetadata(Visibility.Visible));

        public Visibility EllipseVisibility
        {
            get { return (Visibility)this.GetValue(EllipseVisibilityProperty); }
            set { this.SetValue(EllipseVisibilityProperty, value); }
        }

        /// <summary>
        /// Defaults to the shared, frozen Brushes.DarkOrange.
        /// </summary>
        public static readonly DependencyProperty PressedBackgroundProperty =
            DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(EllipseButton), new PropertyMetadata(Brushes.DarkOrange));

        public Brush PressedBackground
        {
            get { return (Brush)this.GetValue(PressedBackgroundProperty); }
            set { this.SetValue(PressedBackgroundProperty, value); }
        }

        /// <summary>
        /// Points the style lookup at EllipseButton rather than the inherited Button style.
        /// </summary>
        static EllipseButton()
        {
            // 设置依赖属性重写
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(EllipseButton), new FrameworkPropertyMetadata(typeof(EllipseButton)));
        }
    }
    /// <summary>
    /// Radio button whose only addition is EllipseWidth, a double defaulting to 30.
    /// </summary>
    public class EllipseRadio : RadioButton
    {
        /// <summary>
        /// Written 30.0 so the default is a double, matching the registered type; an int would make
        /// registration throw.
        /// </summary>
        public static readonly DependencyProperty EllipseWidthProperty =
         DependencyProperty.Register("EllipseWidth", typeof(double), typeof(EllipseRadio), new PropertyMetadata(30.0));

        public double EllipseWidth
        {
            get { return (double)this.GetValue(EllipseWidthProperty); }
            set { this.SetValue(EllipseWidthProperty, value); }
        }

        /// <summary>
        /// Same style-key override as EllipseButton, keyed to EllipseRadio.
        /// </summary>
        static EllipseRadio()
        {
            // 设置依赖属性重写
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(EllipseRadio), new FrameworkPropertyMetadata(typeof(EllipseRadio)));
        }
    }
}
