/*
 * Builds a storyboard that mirrors an element horizontally and back. It animates the ScaleX of the
 * child at index 1 of the element's RenderTransform TransformGroup from 1 to -1.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class FlipResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {

            Storyboard sb = new Storyboard();
            // AutoReverse plays the 1.25 s half backwards, so ScaleX goes 1, then -1, then 1 over
            // 2.5 s and the element ends unmirrored.
            sb.AutoReverse = true;
            DependencyObject target = ele;
            var opacityKeyFrame = new LinearDoubleKeyFrame(-1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.25)));
            var opacityKeyFrame2 = new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(opacityKeyFrame2);
            da.KeyFrames.Add(opacityKeyFrame);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            // RenderTransform must be a TransformGroup whose index 1 child has a ScaleX property,
            // or the path cannot be resolved when the storyboard begins.
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)"));

            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
