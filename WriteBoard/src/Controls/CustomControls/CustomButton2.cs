/*
 * Button that adds a corner radius, pressed-state background and foreground brushes, and a text
 * value as dependency properties for its template to bind. It points its default style key at its
 * own type, so a theme style keyed to CustomButton2 is applied.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace WriteBoard.Controls.CustomControls
{
    public class CustomButton2 : Button
    {
        /// <summary>
        /// Registered without metadata, so the default is a zero CornerRadius.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
               DependencyProperty.Register("Radius", typeof(CornerRadius), typeof(CustomButton2));

        public CornerRadius Radius
        {
            get { return (CornerRadius)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        /// <summary>
        /// The default brush is fully transparent (alpha 0); as a metadata default, it is one
        /// instance shared by all buttons.
        /// </summary>
        public static readonly DependencyProperty MouseDownBackColorProperty =
            DependencyProperty.Register("MouseDownBackColor", typeof(Brush), typeof(CustomButton2), new PropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromArgb(0x00, 0x00, 0x00, 0x00))));

        public Brush MouseDownBackColor
        {
            get { return (Brush)this.GetValue(MouseDownBackColorProperty); }
            set { this.SetValue(MouseDownBackColorProperty, value); }
        }

        public static readonly DependencyProperty MouseDownForeColorProperty =
            DependencyProperty.Register("MouseDownForeColor", typeof(Brush), typeof(CustomButton2), new PropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromArgb(0x00, 0x00, 0x00, 0x00))));

        public Brush MouseDownForeColor
        {
            get { return (Brush)this.GetValue(MouseDownForeColorProperty); }
            set { this.SetValue(MouseDownForeColorProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CustomButton2), new PropertyMetadata(""));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Without this override, the control would keep the inherited Button style key.
        /// </summary>
        static CustomButton2()
        {
            // 设置依赖属性重写
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomButton2), new FrameworkPropertyMetadata(typeof(CustomButton2)));
        }

    }



}
