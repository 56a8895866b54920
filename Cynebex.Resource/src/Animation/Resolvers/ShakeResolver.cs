/*
 * Shakes an element by rocking the Angle of the transform at index 0 in its RenderTransform group.
 * The rocking goes 0, -5, 0, +5, 0 in 0.2 s and repeats ten times, for 2 s in total. It then
 * returns to rest.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
   public class ShakeResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			storyboard.AutoReverse = false;
			DependencyObject dependencyObject = ele;
			DoubleKeyFrame item = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			// Steps are 0.05 s apart. Each cycle ends back at 0, so the repeats join with no jump.
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(-5.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.05)));
			DoubleKeyFrame item3 = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.1)));
			DoubleKeyFrame item4 = new LinearDoubleKeyFrame(5.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.15)));
			DoubleKeyFrame item5 = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.2)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item3);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item4);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item5);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, dependencyObject);
			// The RenderTransform must be a TransformGroup whose first child has an Angle
			// property, such as a RotateTransform.
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[0].(Angle)"));
			storyboard.FillBehavior = FillBehavior.Stop;
			// Ten iterations of the 0.2 s cycle last 2 s. Stop then restores the base angle.
			storyboard.RepeatBehavior = new RepeatBehavior(10.0);
			return storyboard;
		}
	}
}
