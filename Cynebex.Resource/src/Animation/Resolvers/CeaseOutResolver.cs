/*
 * Hides an element with a reversed horizontal opacity mask. Its black and transparent stops share
 * one offset, which moves from 1 to 0 over 2.5 s. Opacity itself is not animated. Any existing
 * OpacityMask is replaced.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class CeaseOutResolver : IResolver
    {
        public Storyboard Resolve(Cynebex.Data.Model.AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            // The gradient is reversed, so offset 0 lies at the right edge. The visible black area
            // therefore shrinks toward the right, and the element is hidden from left to right.
            LinearGradientBrush lgb = new LinearGradientBrush()
            {
                StartPoint = new Point(1, 0),
                EndPoint = new Point(0, 0)
            };
            GradientStop gs1 = new GradientStop()
            {
                Color = Colors.Black,
                Offset = 1,
            };
            GradientStop gs2 = new GradientStop()
            {
                Color = Colors.Transparent,
                Offset = 1,
            };
            lgb.GradientStops.Add(gs1);
            lgb.GradientStops.Add(gs2);
            ele.OpacityMask = lgb;

            //透明度
            Storyboard storyBoard = new Storyboard()
            {
                AutoReverse = false,
            };

            // Both offsets go from 1 at 0 s to 0 at 2.5 s; for example, at 1.25 s the offset is
            // 0.5, so only the right half shows.
            DoubleKeyFrame dkf1 = new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(0)));
            DoubleKeyFrame dkf2 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(2.5)));
            DoubleAnimationUsingKeyFrames dbai1 = new DoubleAnimationUsingKeyFrames();
            dbai1.KeyFrames.Add(dkf2);
            dbai1.KeyFrames.Add(dkf1);
            storyBoard.Children.Add(dbai1);
            Storyboard.SetTarget(dbai1, ele);

            DoubleAnimationUsingKeyFrames dbai2 = new DoubleAnimationUsingKeyFrames();
            dbai2.KeyFrames.Add(dkf2);
            dbai2.KeyFrames.Add(dkf1);
            storyBoard.Children.Add(dbai2);
            Storyboard.SetTarget(dbai2, ele);

            Storyboard.SetTargetProperty(dbai1, new PropertyPath("(UIElement.OpacityMask).(GradientBrush.GradientStops)[0].(GradientStop.Offset)"));
            Storyboard.SetTargetProperty(dbai2, new PropertyPath("(UIElement.OpacityMask).(GradientBrush.GradientStops)[1].(GradientStop.Offset)"));

            // With holdend false (the default), the offsets are held at 0 and the element stays
            // hidden. With holdend true, Stop resets them to 1 and the element shows again.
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
