using System.Windows;
using System.Windows.Controls;

namespace Ralnebex.GroupDiscussion.Blackboard.Themes
{
    /// <summary>
    /// 工具栏按钮：ButtonStyles.xaml 为其提供图标、文字与提示的模板
    /// </summary>
    public class ButtonHint : Button
    {
        /// <summary>
        /// 获取或设置圆角半径
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// ButtonAssist.CornerRadius, owned by this button too, so the template reads the one value.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            ButtonAssist.CornerRadiusProperty.AddOwner(typeof(ButtonHint));

        /// <summary>
        /// 获取或设置是否以醒目背景显示（模板在为 true 时使用红色背景）
        /// </summary>
        public bool MouseOverColor
        {
            get { return (bool)GetValue(MouseOverColorProperty); }
            set { SetValue(MouseOverColorProperty, value); }
        }

        public static readonly DependencyProperty MouseOverColorProperty =
            DependencyProperty.Register("MouseOverColor", typeof(bool), typeof(ButtonHint), new PropertyMetadata(false));
    }
}
