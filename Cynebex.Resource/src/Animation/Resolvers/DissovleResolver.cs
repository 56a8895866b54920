/*
 * Builds a 2.5 s entrance storyboard for one element. A pixelate shader effect's Progress runs
 * from 0 to 1 while the element's opacity rises from 0 back to its current value. Neither
 * animationConfig nor holdend is read.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class DissovleResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            // Progress starts at 1 because FillBehavior.Stop returns animated properties to their
            // base values when the storyboard ends, so 1 is what stays on screen afterwards.
            var effect = new WpfShaderEffects.PixelateInTransitionShaderEffect();
            effect.Progress = 1;
            Storyboard sb = new Storyboard();
            // Assigning Effect replaces any effect the element already had, and the
            // "Effect.Progress" path below resolves against this instance.
            ele.Effect = effect;
            double originalOpacity = ele.Opacity;
            // Progress climbs slowly to 0.5 over the first 2 s, then covers the other half in the
            // last 0.5 s.
            var pixelKeyFrame = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            var pixelKeyFrame2 = new LinearDoubleKeyFrame(0.5, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2)));
            var pixelKeyFrame3 = new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            DoubleAnimationUsingKeyFrames pa = new  DoubleAnimationUsingKeyFrames();
            pa.KeyFrames.Add(pixelKeyFrame);
            pa.KeyFrames.Add(pixelKeyFrame2);
            pa.KeyFrames.Add(pixelKeyFrame3);
            sb.Children.Add(pa);
            Storyboard.SetTarget(pa, ele);
            Storyboard.SetTargetProperty(pa, new PropertyPath("Effect.Progress"));

            // Key frames apply by KeyTime, not by the order they are added, so opacity still runs
            // from 0 at 0 s up to the captured original at 2.5 s.
            var opacityKeyFrame = new LinearDoubleKeyFrame(originalOpacity, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            var opacityKeyFrame2 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));

            DoubleAnimationUsingKeyFrames oa = new DoubleAnimationUsingKeyFrames();
            oa.KeyFrames.Add(opacityKeyFrame);
            oa.KeyFrames.Add(opacityKeyFrame2);
            sb.Children.Add(oa);
            Storyboard.SetTarget(oa, ele);
            Storyboard.SetTargetProperty(oa, new PropertyPath("(UIElement.Opacity)"));
            sb.AutoReverse = false;
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
