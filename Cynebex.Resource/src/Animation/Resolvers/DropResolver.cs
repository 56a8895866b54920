/*
 * Builds a 2.5 s storyboard that drops an element on a Canvas from just above the canvas top edge
 * into its current Canvas.Top, bouncing as it lands. Only ele is read.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class DropResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {

            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            // Canvas.Top must already be set on the element, because an unset value reads as NaN
            // and becomes the end frame.
            var topOrigin = Canvas.GetTop(ele);
            // Uses the measured height, so the element must have been measured. With Top 200 and
            // height 80, the drop runs from -80 to 200.
            var atOutsideTop = -ele.DesiredSize.Height;

            DependencyObject target = ele;

            // The BounceEase shapes the segment that ends at this frame, so the five bounces
            // happen as the element arrives at topOrigin.
            var dropKeyframe = new EasingDoubleKeyFrame(topOrigin, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)), new BounceEase() { Bounciness = 2, Bounces = 5 });

            var startPosition = new EasingDoubleKeyFrame(atOutsideTop, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(dropKeyframe);
            da.KeyFrames.Add(startPosition);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(Canvas.Top)"));
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }

    }
}
