/*
 * Button whose content is a grid with a Material Design PackIcon and a TextBlock, both bound to
 * the button's own Kind and Text properties. A change to Kind or Text runs Update, which collapses
 * whichever part is empty and offsets the text when both parts share the grid cell. Type selects a
 * style resource by name, applied from the constructor and on each Type change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace Cynebex.Resource.Resources.Controls
{
    public class PackIconButton : Button
    {
        #region 类型

        /// <summary>
        /// Changing Type swaps the button's Style by resource key.
        /// </summary>
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register(
            "Type",
            typeof (PackIconButtonType),
            typeof (PackIconButton),
            new PropertyMetadata(PackIconButtonType.Default, TypePropertyChangedCallback));

        public PackIconButtonType Type
        {
            get { return (PackIconButtonType) GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        private static void TypePropertyChangedCallback(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs
                                                           dependencyPropertyChangedEventArgs)
        {
            ((PackIconButton) dependencyObject).UpdateType();
        }

        #endregion

        #region 文字

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof (string),
            typeof (PackIconButton),
            new PropertyMetadata(null, PropertyChangedCallback));

        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        #endregion

        #region 图标

        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            "Kind",
            typeof (PackIconKind),
            typeof (PackIconButton),
            new PropertyMetadata(default(PackIconKind), PropertyChangedCallback));

        public PackIconKind Kind
        {
            get { return (PackIconKind) GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        /// <summary>
        /// Shared by Text and Kind, so a change to either re-evaluates both visibilities and the
        /// text margin.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
                                                   DependencyPropertyChangedEventArgs
                                                       dependencyPropertyChangedEventArgs)
        {
            ((PackIconButton) dependencyObject).Update();
        }

        #endregion

        #region 变量

        private readonly Grid _grid;
        private readonly PackIcon _packIcon;
        private readonly TextBlock _textBlock;

        #endregion

        #region 构造函数

        public PackIconButton()
        {
            // DataContext is the button itself, so the plain path "Kind" binds to this button's
            // Kind property.
            _packIcon = new PackIcon
            {
                DataContext = this
            };

            _packIcon.SetBinding(PackIcon.KindProperty, "Kind");

            _textBlock = new TextBlock
            {
                DataContext = this
            };

            _textBlock.SetBinding(TextBlock.TextProperty, "Text");

            _grid = new Grid();
            // No rows or columns are defined, so the icon and the text overlap in one cell; Update
            // shifts the text to avoid that.
            _grid.Children.Add(_packIcon);
            _grid.Children.Add(_textBlock);

            Content = _grid;

            // Property callbacks don't run for default values, so the default Type's style is
            // applied here. Update is not called, so both children keep their default visibility
            // and zero margin until Text or Kind changes.
            UpdateType();
        }

        #endregion

        #region 界面更新

        private void Update()
        {
            // A Kind whose underlying value is 0, the enum default, counts as no icon.
            _packIcon.Visibility = (int) Kind > 0 ? Visibility.Visible : Visibility.Collapsed;

            _textBlock.Visibility = String.IsNullOrEmpty(Text) ? Visibility.Collapsed : Visibility.Visible;

            // Equal visibility means both parts show or both are collapsed. Example: a set Kind
            // with Text "Save" makes both Visible, so the text moves 20 units right to clear the
            // icon. With both collapsed the margin has no visible effect.
            if (_packIcon.Visibility == _textBlock.Visibility)
            {
                _textBlock.Margin = new Thickness(20d, 0d, 0d, 0d);
            }
            else
            {
                _textBlock.Margin = new Thickness();
            }
        }

        private void UpdateType()
        {
            // For Type Default the key is "DefaultPackIconButtonStyle". If no such Style resource
            // is found, the current Style is left as it is.
            var style = TryFindResource(String.Format("{0}PackIconButtonStyle", Type)) as Style;

            if (style != null)
            {
                this.Style = style;
            }
        }

        #endregion
    }
}
