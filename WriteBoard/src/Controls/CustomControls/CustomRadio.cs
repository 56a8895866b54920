/*
 * Radio button that adds seven dependency properties for its template to bind. It points its
 * default style key at its own type, so a theme style keyed to CustomRadio is applied instead of
 * the RadioButton one.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace WriteBoard.Controls.CustomControls
{
    /// <summary>
    /// 自定义单选按钮
    /// </summary>
    public class CustomRadio : RadioButton
    {
        /// <summary>
        /// Text and TextDes both default to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CustomRadio), new PropertyMetadata(""));

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextDesProperty =
             DependencyProperty.Register("TextDes", typeof(string), typeof(CustomRadio), new PropertyMetadata(""));

        public string TextDes
        {
            get { return (string)this.GetValue(TextDesProperty); }
            set { this.SetValue(TextDesProperty, value); }
        }

        /// <summary>
        /// The default is written 11d because a metadata default must match the property type
        /// exactly; an int 11 would make registration throw.
        /// </summary>
        public static readonly DependencyProperty TextDesFSProperty =
            DependencyProperty.Register("TextDesFS", typeof(double), typeof(CustomRadio), new PropertyMetadata(11d));

        public double TextDesFS
        {
            get { return (double)this.GetValue(TextDesFSProperty); }
            set { this.SetValue(TextDesFSProperty, value); }
        }

        /// <summary>
        /// Both selection brushes default to the shared, frozen Brushes.DarkOrange.
        /// </summary>
        public static readonly DependencyProperty SelectColorProperty =
            DependencyProperty.Register("SelectColor", typeof(Brush), typeof(CustomRadio), new PropertyMetadata(Brushes.DarkOrange));

        public Brush SelectColor
        {
            get { return (Brush)this.GetValue(SelectColorProperty); }
            set { this.SetValue(SelectColorProperty, value); }
        }

        public static readonly DependencyProperty SelectBackColorProperty =
            DependencyProperty.Register("SelectBackColor", typeof(Brush), typeof(CustomRadio), new PropertyMetadata(Brushes.DarkOrange));

        public Brush SelectBackColor
        {
            get { return (Brush)this.GetValue(SelectBackColorProperty); }
            set { this.SetValue(SelectBackColorProperty, value); }
        }

        /// <summary>
        /// GridLength(0) is an absolute length of zero pixels, not Auto or star.
        /// </summary>
        public static readonly DependencyProperty RowHeightProperty =
            DependencyProperty.Register("RowHeight", typeof(GridLength), typeof(CustomRadio), new PropertyMetadata(new GridLength(0)));

        public GridLength RowHeight
        {
            get { return (GridLength)this.GetValue(RowHeightProperty); }
            set { this.SetValue(RowHeightProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the default is a zero CornerRadius.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("Radius", typeof(CornerRadius), typeof(CustomRadio));

        public CornerRadius Radius
        {
            get { return (CornerRadius)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        /// <summary>
        /// Makes WPF look up the style keyed to CustomRadio instead of the RadioButton style.
        /// </summary>
        static CustomRadio()
        {
            // 设置依赖属性重写
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomRadio), new FrameworkPropertyMetadata(typeof(CustomRadio)));
        }
    }



    
}
