/*
 * A WPF Button subclass whose dependency properties carry the values its template binds to: corner
 * radius, description and content text, description font size, an image, press and selection
 * brushes, and two grid row heights. The static constructor swaps the default style key so WPF
 * looks for a style keyed by CustomButton rather than Button; all drawing comes from that style's
 * template. Most properties only store values; IsSelected also raises IsSelectedChanged when set
 * through its CLR setter.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WriteBoard.Controls.CustomControls
{
    /// <summary>
    /// Defines my custom control.
    /// </summary>
    /// 
    public class CustomButton : Button
    {
        #region 构造函数
        static CustomButton()
        {
            // Runs once before the first instance is made. Without a style keyed by this type in
            // the theme resources, the control gets no template and shows none of these
            // properties.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomButton),
                new FrameworkPropertyMetadata(typeof(CustomButton)));
        }
        #endregion

        public CornerRadius Radius
        {
            get { return (CornerRadius)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        /// <summary>
        /// No metadata is given, so the default is default(CornerRadius): all four corners are 0
        /// until a style or caller sets Radius.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register(
                "Radius", typeof(CornerRadius), typeof(CustomButton));

        public string TxtDes
        {
            get { return (string)GetValue(TxtDesProperty); }
            set { SetValue(TxtDesProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TxtDesProperty =
            DependencyProperty.Register(
                "TxtDes", typeof(string), typeof(CustomButton), new PropertyMetadata(""));

        /// <summary>
        /// DefaultValue only informs designers and serializers; the real default of 11 comes from
        /// the metadata below, so the two values must be changed together.
        /// </summary>
        [Category("个性配置")]
        [DefaultValue(11D)]
        public double TxtDesFontSize
        {
            get { return (double)GetValue(TxtDesFontSizeProperty); }
            set { SetValue(TxtDesFontSizeProperty, value); }
        }

        public static readonly DependencyProperty TxtDesFontSizeProperty =
            DependencyProperty.Register(
                "TxtDesFontSize", typeof(double), typeof(CustomButton), new PropertyMetadata(11D));

        public string TxtContont
        {
            get { return (string)GetValue(TxtContontProperty); }
            set { SetValue(TxtContontProperty, value); }
        }

        /// <summary>
        /// The name is used as it stands, and XAML that sets or binds the property must spell it
        /// the same way; the default is an empty string.
        /// </summary>
        public static readonly DependencyProperty TxtContontProperty =
            DependencyProperty.Register(
                "TxtContont", typeof(string), typeof(CustomButton), new PropertyMetadata(""));


        public ImageSource PictureSource
        {
            get { return (ImageSource)GetValue(PictureSourceProperty); }
            set { SetValue(PictureSourceProperty, value); }
        }

        /// <summary>
        /// Null by default.
        /// </summary>
        public static readonly DependencyProperty PictureSourceProperty =
            DependencyProperty.Register(
                "PictureSource", typeof(ImageSource), typeof(CustomButton), new PropertyMetadata(null));



        /// <summary>
        /// The event fires only through this CLR setter; bindings, styles or SetValue calls bypass
        /// it. It also fires even when the value is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                // Raised after SetValue, so handlers that read IsSelected through the getter see
                // the new value.
                IsSelectedChanged?.Invoke();
            }
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(
                "IsSelected", typeof(bool), typeof(CustomButton), new PropertyMetadata(false));

        /// <summary>
        /// An Action carries no sender, so a handler must already hold a reference to the button it
        /// listens to.
        /// </summary>
        public event Action IsSelectedChanged;
        /// <summary>
        /// 鼠标按下时的背景色
        /// </summary>
        public Brush MouseDownColor
        {
            get { return (Brush)GetValue(MouseDownColorProperty); }
            set { SetValue(MouseDownColorProperty, value); }
        }

        /// <summary>
        /// The default brush is fully transparent black, so no press colour shows unless one is
        /// set.
        /// </summary>
        public static readonly DependencyProperty MouseDownColorProperty =
            DependencyProperty.Register(
                "MouseDownColor", typeof(Brush), typeof(CustomButton), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0, 0, 0, 0))));

        /// <summary>
        /// 选中后的背景颜色
        /// </summary>
        public Brush SelectForeColor
        {
            get { return (Brush)GetValue(SelectForeColorProperty); }
            set { SetValue(SelectForeColorProperty, value); }
        }

        /// <summary>
        /// Opaque mid grey, with 125 in each of the red, green and blue channels.
        /// </summary>
        public static readonly DependencyProperty SelectForeColorProperty =
            DependencyProperty.Register(
                "SelectForeColor", typeof(Brush), typeof(CustomButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(125, 125, 125))));

        public Brush SelectBackColor
        {
            get { return (Brush)GetValue(SelectBackColorProperty); }
            set { SetValue(SelectBackColorProperty, value); }
        }
        /// <summary>
        /// Transparent by default, so a selected button shows no background change unless a brush
        /// is supplied.
        /// </summary>
        public static readonly DependencyProperty SelectBackColorProperty =
            DependencyProperty.Register(
                "SelectBackColor", typeof(Brush), typeof(CustomButton), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0, 0, 0, 0))));

        /// <summary>
        /// This property and ButtonRowHeight2 are registered with CustomButton as owner. Their
        /// defaults are 15 and 3 px.
        /// </summary>
        public static readonly DependencyProperty ButtonRowHeightProperty =
            DependencyProperty.Register(
                "ButtonRowHeight", typeof(GridLength), typeof(CustomButton), new PropertyMetadata(new GridLength(15)));

        /// <summary>
        /// new GridLength(15) is an absolute length of 15 device-independent units, not a star or
        /// auto size.
        /// </summary>
        public GridLength ButtonRowHeight
        {
            get { return (GridLength)GetValue(ButtonRowHeightProperty); }
            set { SetValue(ButtonRowHeightProperty, value); }
        }


        public static readonly DependencyProperty ButtonRowHeight2Property =
            DependencyProperty.Register(
                "ButtonRowHeight2", typeof(GridLength), typeof(CustomButton), new PropertyMetadata(new GridLength(3)));
        public GridLength ButtonRowHeight2
        {
            // Read through GetValue, so a value set by a style or binding is returned here too.
            get { return (GridLength)GetValue(ButtonRowHeight2Property); }
            set { SetValue(ButtonRowHeight2Property, value); }
        }
    }
}
