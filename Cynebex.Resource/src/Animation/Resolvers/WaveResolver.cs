using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class WaveResolver : IResolver
    {
        /// <summary>
        /// Emphasis: sways the element by skewing it 15 degrees each way; each wave lasts 0.5 s and five waves give 2.5 s.
        /// </summary>
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            // Each cycle starts and ends at 0, so repeats join without a jump (as in ShakeResolver).
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            da.KeyFrames.Add(new LinearDoubleKeyFrame(15, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.125))));
            da.KeyFrames.Add(new LinearDoubleKeyFrame(-15, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.375))));
            da.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5))));
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            // Index 2 of the render transform group is the SkewTransform.
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[2].(AngleX)"));
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(5);
            return sb;
        }
    }
}
