/*
 * Builds a 2.5 s storyboard that raises an element's opacity linearly from 0 to the value it has
 * when Resolve is called.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class FadeInResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {

            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            // The end value is captured now. With FillBehavior.Stop the property falls back to its
            // base value when done, and that base is this same value, so there is no visible jump.
            var opacityKeyFrame = new LinearDoubleKeyFrame(ele.Opacity, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            var opacityKeyFrame2 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(opacityKeyFrame);
            da.KeyFrames.Add(opacityKeyFrame2);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.Opacity)"));
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
