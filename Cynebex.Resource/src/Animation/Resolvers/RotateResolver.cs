/*
 * Untwists an element over 2.5 s. It installs a SwirlShaderEffect as the element's Effect, then
 * animates that effect's SpiralStrength from 40 down to 0. Once the storyboard stops, the strength
 * falls back to its base value.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using WpfShaderEffects;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class RotateResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			// SpiralStrength is set to 0 here, so the value shown once FillBehavior.Stop releases
			// the animation is an unswirled image.
			SwirlShaderEffect swirlShaderEffect = new SwirlShaderEffect
			{
				AngleFrequency = new Point(1.0, 1.0),
				Center = new Point(0.5, 0.5),
				SpiralStrength = 0.0
			};
			Storyboard storyboard = new Storyboard();
			ele.Effect = swirlShaderEffect;
			DoubleKeyFrame item = new LinearDoubleKeyFrame(40.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0.0)));
			DoubleKeyFrame item2 = new LinearDoubleKeyFrame(0.0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
			DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item);
			doubleAnimationUsingKeyFrames.KeyFrames.Add(item2);
			storyboard.Children.Add(doubleAnimationUsingKeyFrames);
			Storyboard.SetTarget(doubleAnimationUsingKeyFrames, ele);
			// This path resolves against the effect assigned above, so the storyboard must begin
			// after this method has run.
			Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("Effect.SpiralStrength"));
			storyboard.AutoReverse = false;
			storyboard.FillBehavior = FillBehavior.Stop;
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
