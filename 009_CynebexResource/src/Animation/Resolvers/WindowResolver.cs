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
            ResolverKeyFrames.Add(sb, ele, "(UIElement.Opacity)", 0, 0, 0.5, ele.Opacity);
            ResolverKeyFrames.Add(sb, ele, "(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)", 0, 0, 2.5, 1);
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
