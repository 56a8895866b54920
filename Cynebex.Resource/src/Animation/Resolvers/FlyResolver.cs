/*
 * Builds a storyboard that slides an element in from x = 0 to its Canvas.Left position over 2.5 s
 * while it spins. It animates the TranslateTransform at index 3 and the RotateTransform at index 0
 * of the element's RenderTransform group. The holdend argument is not read, so FillBehavior is
 * always Stop.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class FlyResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            int duration = animationConfig.Duration;
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;

            // An offset of -Left cancels Canvas.Left, so the element starts with its left edge at
            // x = 0. With Left 300 the offset runs from -300 to 0.
            var posKeyFrame = new LinearDoubleKeyFrame(- Canvas.GetLeft(ele), KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            var posKeyFrame2 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));

            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(posKeyFrame);
            da.KeyFrames.Add(posKeyFrame2);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));

            var topKeyFrame = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.4)));
            var topKeyFrame2 = new LinearDoubleKeyFrame(360, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));

            // This is the spin timeline: each turn goes from 360 to 0 in 0.4 s and repeats
            // Duration/400 times by integer division. For example, 1000 gives 2 turns, and any
            // value below 400 gives none.
            DoubleAnimationUsingKeyFrames da2 = new DoubleAnimationUsingKeyFrames();
            var count = duration / 400;
            da2.RepeatBehavior = new RepeatBehavior(count);
            da2.KeyFrames.Add(topKeyFrame);
            da2.KeyFrames.Add(topKeyFrame2);
            sb.Children.Add(da2);
            Storyboard.SetTarget(da2, ele);
            Storyboard.SetTargetProperty(da2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)"));
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
