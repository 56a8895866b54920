/*
 * Shows a zoom level as a whole-number percentage in a templated text block and drives the popup's
 * look through two visual states. OnApplyTemplate must run before UpdateText, since that method
 * writes to the text block found there. StartAnimation and UpdateText only switch states, so what
 * is shown or animated depends on the template defining "Start" and "Reset".
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WriteBoard.Controls.CustomControls
{
    /// <summary>
    /// Defines my custom control.
    /// </summary>
    [TemplatePart(Name = TextBlockTemplate, Type = typeof(TextBlock))]
    [TemplatePart(Name = BorderTemplate, Type = typeof(Border))]
    public class ZoomPopup : Control
    {
        #region 字段
        private static readonly Type _typeofSelf = typeof(ZoomPopup);

        private const string TextBlockTemplate = "PART_TextBlockTemplate";
        private const string BorderTemplate = "PART_BorderTemplate";
        private TextBlock _TextBlock;
        private Border _BorderTemplate;
        /// <summary>
        /// Registered without metadata, so TextDec starts at 0 and Running at false, and no change
        /// callbacks run.
        /// </summary>
        private static readonly DependencyProperty TextDecProperty = 
            DependencyProperty.Register("TextDec", typeof(Int32), _typeofSelf);
        private static readonly DependencyProperty RunningProperty = 
            DependencyProperty.Register("Running", typeof(Boolean), _typeofSelf);
        #endregion
        #region 属性
        public int TextDec
        {
            get { return (int)GetValue(TextDecProperty); }
            set { SetValue(TextDecProperty, value); }
        }
        public Boolean Running
        {
            get { return (Boolean)GetValue(RunningProperty); }
            set { SetValue(RunningProperty, value); }
        }
        #endregion
        #region 构造函数
        static ZoomPopup()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomPopup),
                new FrameworkPropertyMetadata(typeof(ZoomPopup)));
        }
        #endregion
        #region 方法
        /// <summary>
        /// 模板加载时执行
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            //找到模板定义的控件
            _TextBlock = this.GetTemplateChild(TextBlockTemplate) as TextBlock;
            _BorderTemplate = this.GetTemplateChild(BorderTemplate) as Border;
            //默认居中
            this.HorizontalAlignment = HorizontalAlignment.Center;
            this.VerticalAlignment = VerticalAlignment.Center;
        }
        /// <summary>
        /// 更新当前文本
        /// </summary>
        /// <param name="text"></param>
        public void UpdateText(double text)
        {
            // The scale factor is truncated, not rounded: 1.256 becomes "125 %" and 0.999 becomes
            // "99 %".
            _TextBlock.Text = $"{(int)(text * 100)} %";
            // Passing false skips any VisualTransition into the state.
            VisualStateManager.GoToState(this, "Reset", false);
        }
        /// <summary>
        /// 页面加载，渲染显示动画
        /// </summary>
        public void StartAnimation()
        {
            VisualStateManager.GoToState(this, "Start", false);
        }
        #endregion
    }
}
