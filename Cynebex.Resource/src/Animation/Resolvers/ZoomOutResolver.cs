/*
 * Builds an exit animation that fades the element out and shrinks it uniformly to nothing. It uses
 * key frame tracks on opacity and on ScaleX and ScaleY of the element's RenderTransform group.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class ZoomOutResolver : IResolver
    {
        /// <summary>
        /// Shrinks the element to nothing while it fades out, over 2.5 s.
        /// </summary>
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            sb.AutoReverse = false;
            DependencyObject target = ele;
            DoubleAnimationUsingKeyFrames da = new DoubleAnimationUsingKeyFrames();
            // Starts from the opacity read when Resolve runs, so a half-transparent element fades
            // from 0.5.
            da.KeyFrames.Add(new LinearDoubleKeyFrame(ele.Opacity, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));
            da.KeyFrames.Add(new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5))));
            sb.Children.Add(da);
            Storyboard.SetTarget(da, target);
            Storyboard.SetTargetProperty(da, new PropertyPath("(UIElement.Opacity)"));

            // Shared by both scale tracks to keep the two axes equal. At 1.25 s the scale is 0.5
            // and the opacity is half of its start.
            var scaleKeyFrame = new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            var scaleKeyFrame2 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            DoubleAnimationUsingKeyFrames da2 = new DoubleAnimationUsingKeyFrames();
            da2.KeyFrames.Add(scaleKeyFrame);
            da2.KeyFrames.Add(scaleKeyFrame2);
            sb.Children.Add(da2);
            Storyboard.SetTarget(da2, target);
            // Requires a TransformGroup whose second child is a scale transform. The point the
            // element shrinks towards is its RenderTransformOrigin.
            Storyboard.SetTargetProperty(da2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)"));
            DoubleAnimationUsingKeyFrames da3 = new DoubleAnimationUsingKeyFrames();
            da3.KeyFrames.Add(scaleKeyFrame);
            da3.KeyFrames.Add(scaleKeyFrame2);
            sb.Children.Add(da3);
            Storyboard.SetTarget(da3, target);
            Storyboard.SetTargetProperty(da3, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleY)"));

            // As in FadeOutResolver: HoldEnd keeps the element gone unless holdend asks to snap back.
            sb.FillBehavior = FillBehavior.Stop;
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;
            // Runs one pass only. With HoldEnd the element stays at scale 0 and opacity 0 until
            // the storyboard is stopped or removed.
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
