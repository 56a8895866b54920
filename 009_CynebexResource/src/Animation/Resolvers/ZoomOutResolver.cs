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
            ResolverKeyFrames.Add(sb, ele, "(UIElement.Opacity)", 0, ele.Opacity, 2.5, 0);
            ResolverKeyFrames.Add(sb, ele, "(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)", 0, 1, 2.5, 0);
            ResolverKeyFrames.Add(sb, ele, "(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleY)", 0, 1, 2.5, 0);
            // As in FadeOutResolver: HoldEnd keeps the element gone unless holdend asks to snap back.
            sb.FillBehavior = FillBehavior.Stop;
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
