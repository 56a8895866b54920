/*
 * Button subclass that registers dependency properties for its template to bind to: corner radius,
 * description text and its font size, a second text, an image, a selection flag, brushes for
 * pressed and selected states, and two grid row heights. The static constructor points the default
 * style key at this type, so the look comes from a style keyed by CustomButton rather than from
 * Button's style. Each CLR property wraps GetValue and SetValue on its registered property.
 * IsSelected also raises IsSelectedChanged after storing the value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.CustomControls
{
    public class CustomButton : Button
    {
        /// <summary>
        /// Radius and the brushes are exposed for the CustomButton template to bind to.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register("Radius", typeof(CornerRadius), typeof(CustomButton));
        public static readonly DependencyProperty TxtDesProperty = DependencyProperty.Register("TxtDes", typeof(string), typeof(CustomButton), new PropertyMetadata(""));
        /// <summary>
        /// The default is written as 11.0 because WPF checks that a default value has the
        /// property's type, and an int 11 would fail the registration for a double property.
        /// </summary>
        public static readonly DependencyProperty TxtDesFontSizeProperty = DependencyProperty.Register("TxtDesFontSize", typeof(double), typeof(CustomButton), new PropertyMetadata(11.0));
        public static readonly DependencyProperty TxtContontProperty = DependencyProperty.Register("TxtContont", typeof(string), typeof(CustomButton), new PropertyMetadata(""));
        public static readonly DependencyProperty PictureSourceProperty = DependencyProperty.Register("PictureSource", typeof(ImageSource), typeof(CustomButton), new PropertyMetadata(null));
        /// <summary>
        /// No change callback is registered, so the stored value alone does not notify any code.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(CustomButton), new PropertyMetadata(false));

        /// <summary>
        /// 鼠标按下颜色
        /// </summary>
        public static readonly DependencyProperty MouseDownColorProperty = DependencyProperty.Register("MouseDownColor", typeof(System.Windows.Media.Brush), typeof(CustomButton), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0, 0, 0, 0))));
        /// <summary>
        /// 选中后的字体颜色
        /// </summary>
        public static readonly DependencyProperty SelectForeColorProperty = DependencyProperty.Register("SelectForeColor", typeof(System.Windows.Media.Brush), typeof(CustomButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(125, 125, 125))));
        /// <summary>
        /// 选中后的背景颜色
        /// </summary>
        public static readonly DependencyProperty SelectBackColorProperty = DependencyProperty.Register("SelectBackColor", typeof(System.Windows.Media.Brush), typeof(CustomButton), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0x00, 0x00, 0x00, 0x00))));

        /// <summary>
        /// 抓取图标上面的间距高度
        /// </summary>
        public static readonly DependencyProperty ButtonRowHeightProperty = DependencyProperty.Register("ButtonRowHeight", typeof(System.Windows.GridLength), typeof(CustomButton), new PropertyMetadata(new GridLength(15)));
        /// <summary>
        /// 指定文字描述下的间距
        /// </summary>
        public static readonly DependencyProperty ButtonRowHeight2Property = DependencyProperty.Register("ButtonRowHeight2", typeof(System.Windows.GridLength), typeof(CustomButton), new PropertyMetadata(new GridLength(3)));

        static CustomButton()
        {
            // Without this override the control keeps Button's default style key and never picks
            // up a template that binds these properties.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomButton), new FrameworkPropertyMetadata(typeof(CustomButton)));
        }


        /// <summary>
        /// Radius is registered without metadata, so it starts as a CornerRadius with all four
        /// corners at 0.
        /// </summary>
        public CornerRadius Radius
        {
            get { return (CornerRadius)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }
        /// <summary>
        /// Starts as an empty string, not null, so template bindings show nothing until it is set.
        /// </summary>
        public string TxtDes
        {
            get { return (string)GetValue(TxtDesProperty); }
            set { SetValue(TxtDesProperty, value); }
        }
        public double TxtDesFontSize
        {
            get { return (double)GetValue(TxtDesFontSizeProperty); }
            set { SetValue(TxtDesFontSizeProperty, value); }
        }
        public string TxtContont
        {
            get { return (string)GetValue(TxtContontProperty); }
            set { SetValue(TxtContontProperty, value); }
        }
        public ImageSource PictureSource
        {
            get { return (ImageSource)GetValue(PictureSourceProperty); }
            set { SetValue(PictureSourceProperty, value); }
        }
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            // IsSelectedChanged only fires through this setter; bindings, styles and SetValue
            // bypass it. It also fires when the value is unchanged.
            set { SetValue(IsSelectedProperty, value);
                // With no subscribers the delegate is null, and invoking it directly would throw.
                if (IsSelectedChanged != null)
                {
                    IsSelectedChanged();
                }
            }
        }
       
        /// <summary>
        /// Handlers get no arguments, so they read IsSelected to learn the new value.
        /// </summary>
        public event Action IsSelectedChanged;
        /// <summary>
        /// Defaults to a fully transparent brush (alpha 0), so pressing shows no colour until one
        /// is set.
        /// </summary>
        public System.Windows.Media.Brush MouseDownColor
        {
            get { return (System.Windows.Media.Brush)GetValue(MouseDownColorProperty); }
            set { SetValue(MouseDownColorProperty, value); }
        }
        /// <summary>
        /// Defaults to an opaque grey of 125,125,125.
        /// </summary>
        public System.Windows.Media.Brush SelectForeColor
        {
            get { return (System.Windows.Media.Brush)GetValue(SelectForeColorProperty); }
            set { SetValue(SelectForeColorProperty, value); }
        }

        /// <summary>
        /// Defaults to a fully transparent brush, like MouseDownColor.
        /// </summary>
        public System.Windows.Media.Brush SelectBackColor
        {
            get { return (System.Windows.Media.Brush)GetValue(SelectBackColorProperty); }
            set { SetValue(SelectBackColorProperty, value); }
        }
        /// <summary>
        /// The default GridLength(15) is an absolute height of 15 pixels, not a star or auto size.
        /// </summary>
        public System.Windows.GridLength ButtonRowHeight
        {
            get { return (System.Windows.GridLength)GetValue(ButtonRowHeightProperty); }
            set { SetValue(ButtonRowHeightProperty, value); }
        }
        /// <summary>
        /// The default is an absolute height of 3 pixels.
        /// </summary>
        public System.Windows.GridLength ButtonRowHeight2
        {
            get { return (System.Windows.GridLength)GetValue(ButtonRowHeight2Property); }
            set { SetValue(ButtonRowHeight2Property, value); }
        }
    }
}
