/*
 * Control that shows adorners for the ContentControl held in its DataContext, using three bool
 * dependency properties. ShowDecorator builds the resize/rotate, bar and path-animation adorners
 * on first use, in the adorner layer above this control, and then toggles their Visibility.
 * ShowDecorator2 switches the resize and bar adorners between full and near-zero opacity.
 * ShowPathDecorator only turns hit testing on the path adorner on or off. Unloaded removes the
 * three adorners and clears the fields, so a later Loaded or ShowDecorator change builds them
 * again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cynebex.Resource.Resources.Controls.Adorners;
using FrameworkElement = System.Windows.FrameworkElement;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// DesignerItemDecorator 附加到element元素，根据参数添加修饰
    /// </summary>
    public class DesignerItemDecorator : Control
    {
        #region 变量

        private Adorner temp;

        /// <summary>
        /// Both setter branches store the value unchanged, so this acts as a plain field. Its null
        /// state is the flag the other methods use to decide whether the three adorners exist.
        /// </summary>
        private Adorner adorner
        {
            get { return temp; }
            set
            {
                if (value != null)
                {
                    temp = value;
                }
                else
                {
                    temp = value;
                }
            }
        }

        /// <summary>
        /// Created, shown and removed together with the resize/rotate adorner.
        /// </summary>
        private Adorner designerItemBarAdorner;

        /// <summary>
        /// Created with the other two adorners; its hit testing also follows ShowPathDecorator.
        /// </summary>
        private Adorner pathAnimationAdorner;

        #endregion

        /// <summary>
        /// 是否显示调整大小和旋转步骤
        /// </summary>
        public static readonly DependencyProperty ShowDecoratorProperty = DependencyProperty.Register("ShowDecorator",
                                                                                                    typeof (bool),
                                                                                                    typeof (
                                                                                                        DesignerItemDecorator
                                                                                                        ),
                                                                                                    new
                                                                                                        FrameworkPropertyMetadata
                                                                                                        (false,
                                                                                                         ShowDecoratorProperty_Changed));

        public bool ShowDecorator
        {
            get { return (bool) GetValue(ShowDecoratorProperty); }
            set { SetValue(ShowDecoratorProperty, value); }
        }

        /// <summary>
        /// 是否显示调整运动轨迹
        /// </summary>
        public static readonly DependencyProperty ShowPathDecoratorProperty = DependencyProperty.Register(
            "ShowPathDecorator",
            typeof (bool),
            typeof (DesignerItemDecorator),
            new FrameworkPropertyMetadata(false, ShowPathDecoratorProperty_Changed));

        public bool ShowPathDecorator
        {
            get { return (bool) GetValue(ShowPathDecoratorProperty); }
            set { SetValue(ShowPathDecoratorProperty, value); }
        }

        /// <summary>
        /// 是否显示未知
        /// </summary>
        public static readonly DependencyProperty ShowDecorator2Property = DependencyProperty.Register("ShowDecorator2",
                                                                                                     typeof (bool),
                                                                                                     typeof (
                                                                                                         DesignerItemDecorator
                                                                                                         ),
                                                                                                     new
                                                                                                         FrameworkPropertyMetadata
                                                                                                         (false,
                                                                                                          ShowDecorator2Property_Changed));

        public bool ShowDecorator2
        {
            get { return (bool) GetValue(ShowDecorator2Property); }
            set { SetValue(ShowDecorator2Property, value); }
        }

        /// <summary>
        /// 声明弱引用
        /// </summary>
        private List<WeakReference> weaks = new List<WeakReference>();

        public DesignerItemDecorator()
        {
            // Unloaded tears the adorners down and Loaded rebuilds them, so the pair must stay
            // subscribed together.
            Unloaded += DesignerItemDecorator_Unloaded;
            Loaded += DesignerItemDecorator_Loaded;
        }

        /// <summary>
        /// Catches the case where ShowDecorator became true before an adorner layer existed, or
        /// after Unloaded cleared the adorners.
        /// </summary>
        private void DesignerItemDecorator_Loaded(object sender, RoutedEventArgs e)
        {
            if (ShowDecorator && adorner == null)
            {
                ShowAdorner();
            }
        }

        /// <summary>
        /// Hides without removing, so ShowAdorner can reuse the same adorners later. Opacity drops
        /// only when the main adorner exists.
        /// </summary>
        private void HideAdorner()
        {
            if (adorner != null)
            {
                adorner.Visibility = Visibility.Hidden;
                HideAdorner2();
            }

            if (designerItemBarAdorner != null)
            {
                designerItemBarAdorner.Visibility = Visibility.Hidden;
            }

            if (pathAnimationAdorner != null)
            {
                pathAnimationAdorner.Visibility = Visibility.Hidden;
            }
        }

        private static void ShowDecorator2Property_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var decorator = (DesignerItemDecorator) d;
            if ((Boolean) e.NewValue)
            {
                decorator.ShowAdorner2();
            }
            else
            {
                decorator.HideAdorner2();
            }
        }

        private static void ShowPathDecoratorProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var decorator = (DesignerItemDecorator) d;
            if ((Boolean) e.NewValue)
            {
                decorator.ShowPathDecoratorMethod();
            }
            else
            {
                decorator.HidePathDecoratorMethod();
            }
        }

        /// <summary>
        /// The path adorner stays visible but stops taking mouse input; Visibility is left
        /// unchanged.
        /// </summary>
        private void HidePathDecoratorMethod()
        {
            if (pathAnimationAdorner != null)
            {
                pathAnimationAdorner.IsHitTestVisible = false;
            }
        }

        private void ShowPathDecoratorMethod()
        {
            if (pathAnimationAdorner != null)
            {
                pathAnimationAdorner.IsHitTestVisible = true;
            }
        }

        /// <summary>
        /// Nearly transparent rather than 0. Visibility and hit testing are left unchanged.
        /// </summary>
        private void HideAdorner2()
        {
            if (adorner != null)
            {
                adorner.Opacity = 0.01;
            }

            if (designerItemBarAdorner != null)
            {
                designerItemBarAdorner.Opacity = 0.01;
            }
        }

        private void ShowAdorner2()
        {
            if (adorner != null)
            {
                adorner.Opacity = 1;
            }

            if (designerItemBarAdorner != null)
            {
                designerItemBarAdorner.Opacity = 1;
            }
        }

        private void ShowAdorner()
        {
            if (adorner == null)
            {
                // Null when no adorner layer lies above this control, for example before it is in
                // a visual tree. Then nothing is created and the Loaded handler retries.
                var adornerLayer = AdornerLayer.GetAdornerLayer(this);
                if (adornerLayer != null)
                {
                    // Precondition: DataContext is the designer ContentControl. If its visual
                    // parent is not a DesignerCanvas, canvas is null and is passed on as null.
                    var contentControl = DataContext as ContentControl;
                    var canvas = VisualTreeHelper.GetParent(contentControl) as DesignerCanvas;

                    adorner = new ResizeRotateAdorner(contentControl, canvas);
                    adornerLayer.Add(adorner);

                    designerItemBarAdorner = new DesignerItemBarAdorner(contentControl);
                    adornerLayer.Add(designerItemBarAdorner);

                    pathAnimationAdorner = new PathAnimationAdorner(contentControl);
                    // The path adorner gets the item's own data context, not the item itself.
                    pathAnimationAdorner.DataContext = contentControl.DataContext;
                    // Hit testing starts from the current ShowPathDecorator value.
                    pathAnimationAdorner.IsHitTestVisible = ShowPathDecorator;
                    adornerLayer.Add(pathAnimationAdorner);

                    if (ShowDecorator)
                    {
                        adorner.Visibility = Visibility.Visible;
                        designerItemBarAdorner.Visibility = Visibility.Visible;
                        pathAnimationAdorner.Visibility = Visibility.Visible;
                        // Showing always resets opacity to 1, whatever ShowDecorator2 currently
                        // holds.
                        ShowAdorner2();
                    }
                    else
                    {
                        adorner.Visibility = Visibility.Hidden;
                        designerItemBarAdorner.Visibility = Visibility.Hidden;
                        pathAnimationAdorner.Visibility = Visibility.Hidden;
                        HideAdorner2();
                    }
                }
            }
            else
            {
                // The adorners already exist, so they are only made visible again.
                adorner.Visibility = Visibility.Visible;
                designerItemBarAdorner.Visibility = Visibility.Visible;
                pathAnimationAdorner.Visibility = Visibility.Visible;
                ShowAdorner2();
            }
        }

        /// <summary>
        /// 窗口关闭时隐藏窗口功能开关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DesignerItemDecorator_Unloaded(object sender, RoutedEventArgs e)
        {
            // The main adorner guards all three fields, because they are always set and cleared
            // together.
            if (adorner != null)
            {
                HideAdorner();

                var adornerLayer = AdornerLayer.GetAdornerLayer(this);
                // If the layer can't be found, the adorners are not removed from it; only the
                // fields are cleared below.
                if (adornerLayer != null)
                {
                    adornerLayer.Remove(adorner);
                    adornerLayer.Remove(designerItemBarAdorner);
                    adornerLayer.Remove(pathAnimationAdorner);
                }

                // Clearing the fields makes the next Loaded or ShowDecorator change build fresh
                // adorners.
                adorner = null;
                designerItemBarAdorner = null;
                pathAnimationAdorner = null;
            }
        }

        private static void ShowDecoratorProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var decorator = (DesignerItemDecorator) d;
            // NewValue is boxed as object, hence the cast. True builds or reveals the adorners;
            // false only hides them.
            if ((Boolean) e.NewValue)
            {
                decorator.ShowAdorner();
            }
            else
            {
                decorator.HideAdorner();
            }
        }
    }
}
