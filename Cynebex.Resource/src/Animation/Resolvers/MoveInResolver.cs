/*
 * Slides an element in from the left over 2.5 s by animating the X of the TranslateTransform at
 * index 3 in its RenderTransform group. The offset goes from minus the element's width back to 0,
 * and the storyboard then stops.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace Cynebex.Resource.Animation.Resolvers
{
    public class MoveInResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			storyboard.AutoReverse = false;
			DependencyObject dependencyObject = ele;
			// Starts one full desired width to the left of the laid-out position. Example: width
			// 200 starts at -200. A zero DesiredSize before layout would mean no visible movement.
			DoubleKeyFrame item = new LinearDoubleKeyFrame(-ele.DesiredSize.Width, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			// The end value is an offset of 0, so the animation ends on the laid-out spot
			// regardless of Canvas.Left, and nothing moves when FillBehavior Stop releases it.
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, dependencyObject);
			// Same transform layout as the other translate effects: TransformGroup index 3 must be
			// a TranslateTransform.
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
			storyboard.FillBehavior = FillBehavior.Stop;
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
