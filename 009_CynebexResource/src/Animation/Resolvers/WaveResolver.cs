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
            // Each cycle starts and ends at 0, so repeats join without a jump (as in ShakeResolver).
            ResolverKeyFrames.Add(sb, ele, "(UIElement.RenderTransform).(TransformGroup.Children)[2].(AngleX)", 0, 0, 0.125, 15, 0.375, -15, 0.5, 0);
            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(5);
            return sb;
        }
    }
}
