/*
 * Reveals an element through a CircleStretchTransitionShaderEffect. The method installs the shader
 * as the element's Effect and animates its Progress from 0.01 to 1 over 2.5 s, playing once. The
 * shader is left on the element afterwards.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using WpfShaderEffects;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class SwirlResovler : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			CircleStretchTransitionShaderEffect circleStretchTransitionShaderEffect = new CircleStretchTransitionShaderEffect();
			Storyboard storyboard = new Storyboard();
			// Any earlier Effect is replaced. The storyboard's "Effect.Progress" path targets this
			// instance.
			ele.Effect = circleStretchTransitionShaderEffect;
			// The animation starts at 0.01 rather than 0.
			DoubleKeyFrame item = new LinearDoubleKeyFrame(0.01, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(1.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, ele);
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("Effect.Progress"));
			storyboard.AutoReverse = false;
			storyboard.FillBehavior = FillBehavior.Stop;
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
