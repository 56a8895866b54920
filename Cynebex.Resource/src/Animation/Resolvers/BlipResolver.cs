/*
 * Builds a storyboard that flashes an element's opacity from 0 up to its current value and back.
 * It auto-reverses, runs two iterations, and then drops its animated value.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class BlipResolver : IResolver
    {
        public Storyboard Resolve(Cynebex.Data.Model.AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            //透明度
            Storyboard storyBoard = new Storyboard()
            {
                AutoReverse = true,
            };

            //透明度渐变
            DoubleKeyFrame dbkyf1 = new SplineDoubleKeyFrame(ele.Opacity, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(0.3)));
            // Key frames play by KeyTime, not by the order they are added, so this 0 s frame runs
            // first. With Opacity 1 the value goes 0 at 0 s, 1 at 0.3 s, and back to 0 at 0.6 s
            // through AutoReverse. Two iterations make 1.2 s in all.
            DoubleKeyFrame dbkyf2 = new SplineDoubleKeyFrame(0, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(0)));
            DoubleAnimationUsingKeyFrames doubleAnimationUsingKeyFrames = new DoubleAnimationUsingKeyFrames();
            doubleAnimationUsingKeyFrames.KeyFrames.Add(dbkyf1);
            doubleAnimationUsingKeyFrames.KeyFrames.Add(dbkyf2);
            storyBoard.Children.Add(doubleAnimationUsingKeyFrames);
            Storyboard.SetTarget(doubleAnimationUsingKeyFrames, ele);
            Storyboard.SetTargetProperty(doubleAnimationUsingKeyFrames, new PropertyPath("(UIElement.Opacity)"));

            // Stop removes the animated value at the end, so opacity returns to its base value.
            storyBoard.FillBehavior = FillBehavior.Stop;

            storyBoard.RepeatBehavior = new RepeatBehavior(2);
            return storyBoard;
        }
    }
}
