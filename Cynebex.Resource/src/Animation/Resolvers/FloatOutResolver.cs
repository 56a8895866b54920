/*
 * Builds a 2.5 s storyboard that moves an element upward until it is above y = 0. It animates the
 * Y offset of the TranslateTransform at index 3 of the element's RenderTransform group and leaves
 * Canvas.Top unchanged.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers 
{
    public class FloatOutResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            // This is the distance needed to clear the top edge. With Top 200 and height 100, the
            // offset ends at -300, which puts the element's bottom edge at y = 0.
            var oriTop = Canvas.GetTop(ele) + ele.DesiredSize.Height;
            var ori2Left = 0;
            var topKeyFrame = new LinearDoubleKeyFrame(ori2Left, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            var topKeyFrame2 = new LinearDoubleKeyFrame(-oriTop, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(topKeyFrame2);
            da.KeyFrames.Add(topKeyFrame);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            // Stop would return the offset to its base value and make the element reappear, while
            // HoldEnd keeps it off the top.
            sb.FillBehavior = FillBehavior.Stop;
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;

            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
