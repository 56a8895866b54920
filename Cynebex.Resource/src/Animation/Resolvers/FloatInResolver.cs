/*
 * Builds a 2.5 s storyboard that slides an element up along Canvas.Top, from a start derived from
 * the constant 1280 into its current position.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class FloatInResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            var oriTop = Canvas.GetTop(ele);
            // The start top is 1280 minus the measured height, so the bottom edge starts at 1280.
            // With height 100 and Top 200, the element rises from 1180 to 200.
            var topKeyFrame = new LinearDoubleKeyFrame(1280 - ele.DesiredSize.Height, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            var topKeyFrame2 = new LinearDoubleKeyFrame(oriTop, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            // These frames are added out of time order, but key frames apply by KeyTime, so the 0
            // s frame still comes first.
            da.KeyFrames.Add(topKeyFrame2);
            da.KeyFrames.Add(topKeyFrame);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(Canvas.Top)"));
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
       
    }
}
