/*
 * Fades an element's Opacity from its current value down to half of it over 2.5 s. The fade plays
 * twice, then the opacity is restored.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;
namespace Cynebex.Resource.Animation.Resolvers
{
    public class OpacityResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			storyboard.AutoReverse = false;
			double opacity = ele.Opacity;
			// The target is taken from the current Opacity. Example: 0.8 fades to 0.4. These
			// spline frames have no KeySpline set, so the interpolation is linear.
			DoubleKeyFrame item = new SplineDoubleKeyFrame(opacity / 2.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleKeyFrame item2 = new SplineDoubleKeyFrame(opacity, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, ele);
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(UIElement.Opacity)"));
			storyboard.FillBehavior = FillBehavior.Stop;
			// Two iterations jump back to the full value between runs, for 5 s in total.
			// FillBehavior.Stop then restores the base opacity.
			storyboard.RepeatBehavior = new RepeatBehavior(2.0);
			return storyboard;
		}
	}
}
