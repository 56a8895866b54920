/*
 * Dissolves an element out by setting a PixelateShaderEffect on it, animating the effect's
 * PixelCount through three key frames, and fading opacity to 0 over 2.5 s. Any existing Effect is
 * replaced, and the new effect stays on the element after the storyboard ends.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using WpfShaderEffects;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class DissovleOutResolver : IResolver
    {
        public Storyboard Resolve(Cynebex.Data.Model.AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            PixelateShaderEffect pixelEffect = new PixelateShaderEffect();
            // (1000, 1000) is the base value the effect shows before the storyboard starts, and
            // again after it if Stop applies.
            pixelEffect.PixelCount = new Point(1000, 1000);
            Storyboard storyBoard = new Storyboard();
            ele.Effect = pixelEffect;
            // Opacity is captured before the storyboard runs so the fade starts from the current
            // value; for example, 0.8 at 0 s falls to 0 at 2.5 s.
            double OpacityValue = ele.Opacity;
            PointKeyFrame pkf1 = new LinearPointKeyFrame(new Point(100, 100), KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            PointKeyFrame pkf2 = new LinearPointKeyFrame(new Point(20, 20), KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2)));
            PointKeyFrame pkf3 = new LinearPointKeyFrame(new Point(10, 10), KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            PointAnimationUsingKeyFrames pai = new PointAnimationUsingKeyFrames();
            pai.KeyFrames.Add(pkf1);
            pai.KeyFrames.Add(pkf2);
            pai.KeyFrames.Add(pkf3);
            storyBoard.Children.Add(pai);
            Storyboard.SetTarget(pai, ele);
            // The path resolves through the element's Effect property, so it depends on the effect
            // assigned above, which has a PixelCount property.
            Storyboard.SetTargetProperty(pai, new PropertyPath("Effect.PixelCount"));

            DoubleKeyFrame dkf1 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5)));
            DoubleKeyFrame dkf2 = new LinearDoubleKeyFrame(OpacityValue, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)));
            DoubleAnimationUsingKeyFrames dai = new DoubleAnimationUsingKeyFrames();
            dai.KeyFrames.Add(dkf1);
            dai.KeyFrames.Add(dkf2);
            storyBoard.Children.Add(dai);
            Storyboard.SetTarget(dai, ele);
            Storyboard.SetTargetProperty(dai, new PropertyPath("(UIElement.Opacity)"));

            storyBoard.AutoReverse = false;
            // With holdend false, the final PixelCount and opacity 0 are held. With holdend true,
            // both return to their base values when the storyboard ends.
            storyBoard.FillBehavior = FillBehavior.Stop;
            if (!holdend)
            {
                storyBoard.FillBehavior = FillBehavior.HoldEnd;
            }
            storyBoard.RepeatBehavior = new RepeatBehavior(1);
            return storyBoard;
        }
    }
}
