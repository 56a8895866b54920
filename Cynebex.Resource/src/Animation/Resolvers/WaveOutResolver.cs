/*
 * Builds a 2.5 s exit animation for one element: its opacity fades to 0 while a skew swings back
 * and forth five times. Both tracks target the element itself.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class WaveOutResolver : IResolver
    {
        /// <summary>
        /// Sways the element (skew 15 degrees each way, 0.5 s per wave) while it fades out over 2.5 s.
        /// </summary>
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            // The fade starts from the opacity read when Resolve runs, not when the storyboard
            // begins.
            da.KeyFrames.Add(new LinearDoubleKeyFrame(ele.Opacity, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            da.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5))));
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.Opacity)"));
            DoubleAnimationUsingKeyFrames da2 = new DoubleAnimationUsingKeyFrames();
            // Five waves of 0.5 s: 0, 15, -15, 0 in each.
            for (int i = 0; i < 5; i++)
            {
                // Wave i starts at i×0.5 s, so for i = 4 the frames fall at 2.125, 2.375 and 2.5 s
                // and the sway ends with the fade. With no frame at 0 s, the first wave starts
                // from the current angle.
                da2.KeyFrames.Add(new LinearDoubleKeyFrame(15, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(i * 0.5 + 0.125))));
                da2.KeyFrames.Add(new LinearDoubleKeyFrame(-15, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(i * 0.5 + 0.375))));
                da2.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(i * 0.5 + 0.5))));
            }
            sb.Children.Add(da2);
            Storyboard.SetTarget(da2, target);
            // The element's RenderTransform must be a TransformGroup whose third child has an
            // AngleX property, or the path fails to resolve when the storyboard begins.
            Storyboard.SetTargetProperty(da2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(AngleX)"));
            sb.FillBehavior = FillBehavior.Stop;
            // A holdend of true keeps Stop, so the element returns to its base values when done. A
            // holdend of false holds the faded end.
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
