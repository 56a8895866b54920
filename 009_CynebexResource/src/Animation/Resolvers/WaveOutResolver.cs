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
            ResolverKeyFrames.Add(sb, ele, "(UIElement.Opacity)", 0, ele.Opacity, 2.5, 0);
            ResolverKeyFrames.Add(sb, ele, "(UIElement.RenderTransform).(TransformGroup.Children)[2].(AngleX)", 0, 0, 0.125, 15, 0.375, -15, 0.625, 15, 0.875, -15, 1.125, 15, 1.375, -15, 1.625, 15, 1.875, -15, 2.125, 15, 2.375, -15, 2.5, 0);
            sb.FillBehavior = FillBehavior.Stop;
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
