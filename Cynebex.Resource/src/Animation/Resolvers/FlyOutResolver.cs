/*
 * Builds a storyboard that slides an element right until its left edge reaches x = 1280 while it
 * spins. Two timelines run in parallel: a 2.5 s X offset on the TranslateTransform at index 3, and
 * a repeated rotation on the RotateTransform at index 0 of the element's RenderTransform group.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class FlyOutResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            // Duration is the only value read from animationConfig, and it sets the number of
            // spins, not the length of the slide.
            int duration = animationConfig.Duration;

            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            var originLeft = Canvas.GetLeft(ele);
            // This is the offset measured from the element's Canvas.Left. Left 300 gives 980, so
            // the left edge ends at 1280.
            var outScreen = (1280 - originLeft);
            var posKeyFrame = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            var posKeyFrame2 = new LinearDoubleKeyFrame(outScreen, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(posKeyFrame);
            da.KeyFrames.Add(posKeyFrame2);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));

            var topKeyFrame = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.4)));
            // Each spin runs the angle from 360 down to 0 in 0.4 s, and key time order puts the
            // 360 frame first.
            var topKeyFrame2 = new LinearDoubleKeyFrame(360, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));

            DoubleAnimationUsingKeyFrames da2 = new DoubleAnimationUsingKeyFrames();
            // This is integer division. Duration 2500 gives 6 spins (2.4 s), and any value below
            // 400 gives 0 iterations, so the rotation does not play.
            var count = duration / 400;
            da2.RepeatBehavior = new RepeatBehavior(count);
            da2.KeyFrames.Add(topKeyFrame);
            da2.KeyFrames.Add(topKeyFrame2);
            sb.Children.Add(da2);
            Storyboard.SetTarget(da2, ele);
            Storyboard.SetTargetProperty(da2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)"));
            sb.FillBehavior = FillBehavior.Stop;
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;

            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
