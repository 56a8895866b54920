/*
 * Builds a 2.5 s storyboard that lowers an element's opacity linearly from its current value to 0.
 * Whether the faded state stays after the end depends on holdend, through FillBehavior.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class FadeOutResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false )
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            var opacityKeyFrame = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            var opacityKeyFrame2 = new DiscreteBooleanKeyFrame(false, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            // Read at build time, so the 0 s frame starts from the opacity the element had when
            // Resolve was called. For example, 0.8 at 0 s falls to 0 at 2.5 s.
            var oriOpacity = ele.Opacity;
            var opacityKeyFrame3 = new LinearDoubleKeyFrame(oriOpacity, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(opacityKeyFrame);
            da.KeyFrames.Add(opacityKeyFrame3);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.Opacity)"));

            // Stop would snap Opacity back to its base value at the end and make the element
            // visible again, while HoldEnd keeps it at 0.
            sb.FillBehavior = FillBehavior.Stop;
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;

            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
