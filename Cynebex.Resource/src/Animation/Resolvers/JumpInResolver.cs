/*
 * Builds a one-shot 2.5-second storyboard that moves an element on a Canvas through the
 * TranslateTransform at index 3 of its RenderTransform group. X runs linearly from the offset that
 * puts the element at canvas x 0 back to an offset of 0, so it ends at its own Canvas.Left.
 * Meanwhile Y drops from 0 with a three-bounce ease to an offset that rests its bottom edge at
 * 720. Both timelines end together, and FillBehavior.Stop then drops both offsets.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace Cynebex.Resource.Animation.Resolvers
{
    public class JumpInResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			storyboard.AutoReverse = false;
			DependencyObject dependencyObject = ele;
			// Canvas.Left must be set. If it is unset, GetLeft returns NaN and every X frame
			// becomes NaN. Example: left 400 gives X frames -400, -200 and 0.
			double left = Canvas.GetLeft(ele);
			double num = -left;
			double num2 = left / 2.0;
			double top = Canvas.GetTop(ele);
			DoubleKeyFrame item = new LinearDoubleKeyFrame(num, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			// num2 - left equals -left/2, the midpoint of the path, so both linear halves run at
			// the same speed.
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(num2 - left, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.25)));
			DoubleKeyFrame item3 = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item3);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, dependencyObject);
			// RenderTransform must be a TransformGroup with a TranslateTransform at index 3, or
			// this path cannot be resolved when the storyboard begins.
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
			// Example: top 100 and desired height 120 give 500, so the element's bottom edge
			// settles at y 720. DesiredSize is only meaningful after the element has been
			// measured.
			double num3 = 720.0 - ele.DesiredSize.Height - top;
			DoubleKeyFrame item4 = new EasingDoubleKeyFrame(num3, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)), new BounceEase
			{
				Bounciness = 1.0,
				Bounces = 3
			});
			// This frame is added after the 2.5 s frame, but WPF orders key frames by KeyTime, so
			// Y still starts at 0.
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
