/*
 * Declares a templated WPF control that adds one FillColor dependency property. The static
 * constructor registers that property and sets the default style key to Loading, so the control's
 * look comes from a theme style keyed on its type.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.CustomControls
{
    public class Loading : Control
    {
        public static readonly DependencyProperty FillColorProperty;

        static Loading()
        {

            FillColorProperty = DependencyProperty.Register("FillColor", typeof(Color), typeof(Loading));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Loading), new FrameworkPropertyMetadata(typeof(Loading)));
        }
        [Description("背景色")]
        [Category("个性配置")]
        [DefaultValue("#FF668899")]
        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }
    }
}
