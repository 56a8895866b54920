/*
 * Drops an element with a bounce easing by animating the Y of a TranslateTransform. That transform
 * must be the fourth child of a TransformGroup set as the element's RenderTransform. If the
 * element's RenderTransform does not have that shape, the property path cannot be resolved when
 * the storyboard begins.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class BounceResolver : IResolver
    {
        public Storyboard Resolve(Cynebex.Data.Model.AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            //反转
            Storyboard storyBoard = new Storyboard()
            {
                AutoReverse = false,
            };

            //UI元素
            DependencyObject dependencyObject = ele;

            // Canvas.Top has a default of NaN, so the element must have Top set, or the target
            // value below becomes NaN.
            Double top = Canvas.GetTop(ele);

            //位置
            DoubleKeyFrame dkeyFrame1 = new EasingDoubleKeyFrame(720 - ele.DesiredSize.Height - top, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)), new BounceEase()
            {
                Bounciness = 1,
                Bounces = 3
            });
            // The end offset is 720 - DesiredSize.Height - top, which moves the bottom edge to y =
            // 720. For example, top 100 and height 120 give 500 px down, reached at 2.5 s after 3
            // bounces. DesiredSize comes from the last measure pass and is 0 before one. This 0 s
            // frame is added second but plays first because frames are sorted by KeyTime.
            DoubleKeyFrame dkeyFrame2 = new EasingDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            DoubleAnimationUsingKeyFrames dkyfFrameRenderYTransform = new DoubleAnimationUsingKeyFrames();
            dkyfFrameRenderYTransform.KeyFrames.Add(dkeyFrame1);
            dkyfFrameRenderYTransform.KeyFrames.Add(dkeyFrame2);
            storyBoard.Children.Add(dkyfFrameRenderYTransform);
            Storyboard.SetTarget(dkyfFrameRenderYTransform, dependencyObject);
            Storyboard.SetTargetProperty(dkyfFrameRenderYTransform, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));

            // After the single run, Stop drops the animated Y, so the element jumps back to its
            // untranslated position.
            storyBoard.FillBehavior = FillBehavior.Stop;

            storyBoard.RepeatBehavior = new RepeatBehavior(1);
            return storyBoard;
        }
    }
}
