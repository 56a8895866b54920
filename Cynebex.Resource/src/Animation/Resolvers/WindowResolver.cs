/*
 * Builds an entrance animation that fades the element in and stretches its width from zero to
 * full. Both tracks target the element itself.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class WindowResolver : IResolver
    {
        /// <summary>
        /// Opens the element like a window from its vertical centre line: the width grows from 0 while it fades in, over 2.5 s.
        /// </summary>
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            // Opacity reaches the value read at Resolve time after 0.5 s and holds there while the
            // width keeps growing until 2.5 s.
            da.KeyFrames.Add(new LinearDoubleKeyFrame(ele.Opacity, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.5))));
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.Opacity)"));
            DoubleAnimationUsingKeyFrames da2 = new DoubleAnimationUsingKeyFrames();
            da2.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            da2.KeyFrames.Add(new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5))));
            sb.Children.Add(da2);
            Storyboard.SetTarget(da2, target);
            // Needs a TransformGroup RenderTransform whose second child is a scale transform. The
            // line the width grows from is set by RenderTransformOrigin.
            Storyboard.SetTargetProperty(da2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)"));
            // With Stop, opacity and ScaleX return to their base values after 2.5 s. These equal
            // the end frames when the base ScaleX is 1.
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
