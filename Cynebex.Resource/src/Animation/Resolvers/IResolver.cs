/*
 * Contract for producing a Storyboard that animates a given UIElement from an AnimationPart
 * configuration.
 */
using Cynebex.Data.Model;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public interface IResolver
    {
        Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool HoldEnd = false);
    }
}
