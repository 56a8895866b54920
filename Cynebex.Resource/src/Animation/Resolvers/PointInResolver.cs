/*
 * Plays an entry effect that combines a radial-blur shader with a scale-up. The method first
 * replaces the element's Effect with a new RadialBlurTransitionShaderEffect. One timeline then
 * drives that effect's Progress from 1 to 0 over 2.5 s. Two more timelines grow the ScaleX and
 * ScaleY of the transform at index 1 in the RenderTransform group from 0.8 to 1 over the same
 * span. Because the Effect is assigned here, the storyboard has to start after this call, and the
 * shader stays on the element after playback ends.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;

using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using WpfShaderEffects;
namespace Cynebex.Resource.Animation.Resolvers
{
    public class PointInResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			RadialBlurTransitionShaderEffect radialBlurTransitionShaderEffect = new RadialBlurTransitionShaderEffect();
			Storyboard storyboard = new Storyboard();
			// Any existing effect on the element is overwritten. The "Effect.Progress" path
			// resolves against this new instance.
			ele.Effect = radialBlurTransitionShaderEffect;
			DoubleKeyFrame item = new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, ele);
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("Effect.Progress"));
			DoubleKeyFrame item3 = new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			// Both scale timelines receive these same two frames, so width and height grow in step
			// from 80% to full size.
			DoubleKeyFrame item4 = new LinearDoubleKeyFrame(0.8, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames2 = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames2.KeyFrames.Add(item3);
			doubleAnimationUsingKeyFrames2.KeyFrames.Add(item4);
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames3 = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames3.KeyFrames.Add(item3);
			doubleAnimationUsingKeyFrames3.KeyFrames.Add(item4);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames2);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames3);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames3, ele);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames2, ele);
			// Index 1 of the TransformGroup must expose ScaleX and ScaleY, such as a
			// ScaleTransform.
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleX)"));
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames3, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[1].(ScaleY)"));
			storyboard.AutoReverse = false;
			storyboard.FillBehavior = FillBehavior.Stop;
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
