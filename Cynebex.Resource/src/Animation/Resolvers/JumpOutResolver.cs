/*
 * Builds a one-shot 2.5-second storyboard that slides an element right until its left edge reaches
 * x 1280, through the TranslateTransform at index 3 of its RenderTransform group. At the same time
 * the vertical offset falls with a three-bounce ease until the bottom edge sits at 720. Both
 * timelines share the same end time, and FillBehavior.Stop returns the element to its laid-out
 * spot once playback ends.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace Cynebex.Resource.Animation.Resolvers
{
    public class JumpOutResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			storyboard.AutoReverse = false;
			DependencyObject dependencyObject = ele;
			double left = Canvas.GetLeft(ele);
			// The X distance is measured from Canvas.Left. Example: left 300 gives 980, with 490
			// at the 1.25 s midpoint. An unset Canvas.Left yields NaN here.
			double num = 1280.0 - left;
			double num2 = num / 2.0;
			double top = Canvas.GetTop(ele);
			DoubleKeyFrame item = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(num2, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.25)));
			DoubleKeyFrame item3 = new LinearDoubleKeyFrame(num, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item3);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, dependencyObject);
			// This path needs a TransformGroup whose child at index 3 is a TranslateTransform.
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
			// Example: top 50 and desired height 200 give 470, which puts the bottom edge at 720.
			double num3 = 720.0 - ele.DesiredSize.Height - top;
			DoubleKeyFrame item4 = new EasingDoubleKeyFrame(num3, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)), new BounceEase
			{
				Bounciness = 1.0,
				Bounces = 3
			});
			// The 0 s frame is listed second. Key frames play in KeyTime order, so the fall starts
			// from an offset of 0.
			DoubleKeyFrame item5 = new EasingDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames2 = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames2.KeyFrames.Add(item4);
			doubleAnimationUsingKeyFrames2.KeyFrames.Add(item5);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames2);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames2, dependencyObject);
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
			storyboard.FillBehavior = FillBehavior.Stop;
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
