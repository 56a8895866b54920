/*
 * Builds an emphasis animation that pulses the element's size up and back down. ScaleX and ScaleY
 * are driven by the same three key frames, so the aspect ratio holds.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class ZoomResolver : IResolver
    {
        /// <summary>
        /// Emphasis: grows the element to 1.5 times its size and back, over 2.5 s.
        /// </summary>
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            var scaleKeyFrame = new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            // The scale changes linearly both ways: at 0.625 s it is 1.25, and the 1.5 peak comes
            // halfway, at 1.25 s.
            var scaleKeyFrame2 = new LinearDoubleKeyFrame(1.5, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.25)));
            var scaleKeyFrame3 = new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            da.KeyFrames.Add(scaleKeyFrame);
            da.KeyFrames.Add(scaleKeyFrame2);
            da.KeyFrames.Add(scaleKeyFrame3);
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            // Both tracks need a TransformGroup RenderTransform whose second child is a scale
            // transform, and the pulse centres on RenderTransformOrigin.
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)"));
            DoubleAnimationUsingKeyFrames da2 = new DoubleAnimationUsingKeyFrames();
            da2.KeyFrames.Add(scaleKeyFrame);
            da2.KeyFrames.Add(scaleKeyFrame2);
            da2.KeyFrames.Add(scaleKeyFrame3);
            sb.Children.Add(da2);
            Storyboard.SetTarget(da2, target);
            Storyboard.SetTargetProperty(da2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleY)"));
            // With Stop the scale returns to its base value at the end. Because the last frame is
            // 1, nothing jumps when the base is 1, and opacity is never touched.
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
