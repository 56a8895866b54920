/*
 * A lookless WPF control whose only setting is the FillColor dependency property. Its appearance
 * comes entirely from a style keyed to its own type, which the static constructor makes the
 * default.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WriteBoard.Controls.CustomControls
{
    /// <summary>
    /// Defines my custom control.
    /// </summary>
    public class Loading : Control
    {
        #region 属性

        [Description("背景色")]
        [Category("个性配置")]
        [DefaultValue("#FF668899")]
        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }

        public static readonly DependencyProperty FillColorProperty =
            DependencyProperty.Register(
                "FillColor", typeof(Color), typeof(Loading));

        #endregion
        #region 构造函数

        static Loading()
        {
            // Without this override WPF would use the Control base style, so the theme must supply
            // a style keyed by typeof(Loading) for anything to render.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Loading),
                new FrameworkPropertyMetadata(typeof(Loading)));
        }
        #endregion
    }
}
