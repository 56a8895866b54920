using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class ZoomInResolver : IResolver
    {
        /// <summary>
        /// Grows the element from nothing to its full size while it fades in, over 2.5 s.
        /// </summary>
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();
            // The current opacity is the target, as in FadeInResolver.
            ResolverKeyFrames.Add(sb, ele, "(UIElement.Opacity)", 0, 0, 2.5, ele.Opacity);
            ResolverKeyFrames.Add(sb, ele, "(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)", 0, 0, 2.5, 1);
            ResolverKeyFrames.Add(sb, ele, "(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleY)", 0, 0, 2.5, 1);
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
