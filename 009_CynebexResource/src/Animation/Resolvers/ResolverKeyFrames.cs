using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    /// <summary>
    /// Adds to a storyboard a linear key-frame animation of one property path of the element.
    /// </summary>
    internal static class ResolverKeyFrames
    {
        /// <param name="timeValuePairs">seconds, value, seconds, value, ...</param>
        public static DoubleAnimationUsingKeyFrames Add(Storyboard sb, UIElement ele, string path, params double[] timeValuePairs)
        {
            var da = new DoubleAnimationUsingKeyFrames();
            for (int i = 0; i < timeValuePairs.Length; i += 2)
            {
                da.KeyFrames.Add(new LinearDoubleKeyFrame(timeValuePairs[i + 1], KeyTime.FromTimeSpan(TimeSpan.FromSeconds(timeValuePairs[i]))));
            }
            sb.Children.Add(da);
            Storyboard.SetTarget(da, ele);
            Storyboard.SetTargetProperty(da, new PropertyPath(path));
            return da;
        }
    }
}
