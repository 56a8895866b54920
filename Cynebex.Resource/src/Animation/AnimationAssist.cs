/*
 * Attached property that starts a Storyboard as soon as it is assigned to an element. Its change
 * callback begins the new storyboard, so setting or binding it in XAML plays the animation without
 * code-behind.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation
{
    /// <summary>
    /// 动画
    /// </summary>
    public class AnimationAssist : DependencyObject
    {
        #region Animation


        /// <summary>
        /// 动画
        /// </summary>
        public static readonly DependencyProperty AnimationProperty = DependencyProperty.RegisterAttached(
            "Animation",
            typeof(Storyboard),
            typeof(AnimationAssist),
            new PropertyMetadata(null, OnAnimationChanged));


        /// <summary>
        /// 动画
        /// </summary>
        public static Storyboard GetAnimation(DependencyObject obj)
        {
            return (Storyboard)obj.GetValue(AnimationProperty);
        }

        /// <summary>
        /// 动画
        /// </summary>
        public static void SetAnimation(DependencyObject obj, Storyboard value)
        {
            obj.SetValue(AnimationProperty, value);
        }

        /// <summary>
        /// Runs only when the value actually changes, so assigning the same Storyboard again does
        /// not replay it. Objects that are not UIElement are ignored, and a null new value starts
        /// nothing; the old storyboard is not stopped.
        /// </summary>
        private static void OnAnimationChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is UIElement)
            {
                var storyboard = e.NewValue as Storyboard;
                storyboard?.Begin();
            }
        }
        #endregion
    }
}
