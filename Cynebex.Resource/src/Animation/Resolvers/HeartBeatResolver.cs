/*
 * Builds a pulsing storyboard that scales an element up to 1.2 and back five times. It animates
 * ScaleX and ScaleY together on the ScaleTransform at index 1 of the element's RenderTransform
 * group.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class HeartBeatResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {

            Storyboard sb = new Storyboard();
            sb.AutoReverse = true;
            DependencyObject target = ele;
            var opacityKeyFrame = new LinearDoubleKeyFrame(1.2, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.25)));
            var opacityKeyFrame2 = new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            // Both timelines use the same two key frames, 1.0 at 0 s and 1.2 at 0.25 s, so width
            // and height grow in step.
            da.KeyFrames.Add(opacityKeyFrame2);
            da.KeyFrames.Add(opacityKeyFrame);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);

            DoubleAnimationUsingKeyFrames da2 = new DoubleAnimationUsingKeyFrames();
            da2.KeyFrames.Add(opacityKeyFrame2);
            da2.KeyFrames.Add(opacityKeyFrame);
            sb.Children.Add(da2);
            Storyboard.SetTarget(da2, target);
            Storyboard.SetTargetProperty(da2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)"));
            // The ScaleY path is set after both timelines have been added; each timeline only
            // needs its path before the storyboard begins.
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleY)"));

            sb.FillBehavior = FillBehavior.Stop;
            // AutoReverse makes each iteration 0.5 s, up and then down, so five repeats last 2.5 s
            // and end at scale 1.0.
            sb.RepeatBehavior = new RepeatBehavior(5);
            return sb;
        }
    }
}
