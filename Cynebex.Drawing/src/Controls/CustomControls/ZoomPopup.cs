/*
 * Shows a zoom percentage in a templated popup and switches it between named visual states.
 * OnApplyTemplate caches the template's TextBlock and Border and centres the control in its
 * parent. UpdateText then writes the percentage and moves to the Reset state, and StartAnimation
 * moves to the Start state. UpdateText can therefore be used only after the template has been
 * applied.
 */
namespace Cynebex.Drawing.Controls.CustomControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// 缩放比例提示
    /// </summary>
    [TemplatePart(Name = TextBlockTemplate, Type = typeof(TextBlock))]
    [TemplatePart(Name = BorderTemplate, Type = typeof(Border))]
    public class ZoomPopup : Control
    {
        private static readonly Type _typeofSelf = typeof(ZoomPopup);
        /// <summary>
        /// 显示文字的空间
        /// </summary>
        private const string TextBlockTemplate = "PART_TextBlockTemplate";
        /// <summary>
        /// 整個窗體
        /// </summary>
        private const string BorderTemplate = "PART_BorderTemplate";
        private TextBlock _TextBlock;
        private Border _BorderTemplate;
        /// <summary>
        /// Registered without metadata, so TextDec defaults to 0 and Running to false.
        /// </summary>
        private static readonly DependencyProperty TextDecProperty = DependencyProperty.Register("TextDec", typeof(int), _typeofSelf);
        private static readonly DependencyProperty RunningProperty = DependencyProperty.Register("Running", typeof(bool), _typeofSelf);
        public int TextDec
        {
            get { return (int)this.GetValue(TextDecProperty); }
            set { this.SetValue(TextDecProperty, value); }
        }
        public bool Running
        {
            get { return (bool)this.GetValue(RunningProperty); }
            set { this.SetValue(RunningProperty, value); }
        }
        static ZoomPopup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomPopup), new FrameworkPropertyMetadata(typeof(ZoomPopup)));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _TextBlock = this.GetTemplateChild(TextBlockTemplate) as TextBlock;
            _BorderTemplate = this.GetTemplateChild(BorderTemplate) as Border;
            this.HorizontalAlignment = HorizontalAlignment.Center;
            this.VerticalAlignment = VerticalAlignment.Center;
        }
        /// <summary>
        /// 显示缩放百分比
        /// </summary>
        /// <param name="text">缩放比例</param>
        public void UpdateText(double text)
        {
            // The factor is scaled by 100 and truncated, not rounded: 1.256 shows as "125 %" and
            // 0.999 as "99 %".
            this._TextBlock.Text = String.Format("{0} %", (int)(text * 100));
            // useTransitions is false, so the state switches at once without running a transition.
            VisualStateManager.GoToState(this, "Reset", false);
        }
        public void StartAnimation()
        {
            VisualStateManager.GoToState(this, "Start", false);
        }
    }
}
