/*
 * Slides an element right over 2.5 s until its left edge reaches x 1280, by animating the X of the
 * TranslateTransform at index 3 in its RenderTransform group. The holdend flag decides whether the
 * element stays there afterwards.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace Cynebex.Resource.Animation.Resolvers
{
    public class MoveOutResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			storyboard.AutoReverse = false;
			DependencyObject dependencyObject = ele;
			double num = Canvas.GetLeft(ele);
			// Example: Canvas.Left 300 gives an end offset of 980. An element already past 1280
			// gets a negative distance and moves left.
			double num2 = 1280.0 - num;
			DoubleKeyFrame item = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(num2, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, dependencyObject);
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
			storyboard.FillBehavior = FillBehavior.Stop;
			// With the default holdend false, the element is held at the end offset. Passing true
			// lets it snap back when playback stops.
			if (!holdend)
			{
				storyboard.FillBehavior = FillBehavior.HoldEnd;
			}
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
