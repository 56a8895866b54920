/*
 * Reveals an element from left to right with a horizontal opacity mask, while its opacity rises
 * from 0. The mask has a black stop and a transparent stop that share one offset, and both offsets
 * move from 0 to 1 over 2.5 s, so a hard edge sweeps across the element. Any existing OpacityMask
 * is replaced, and this mask stays on the element after the storyboard ends.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class CeaseInResolver : IResolver
    {
        public Storyboard Resolve(Cynebex.Data.Model.AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            // The horizontal gradient runs left to right in element-relative units. Area under the
            // black stop is visible and area past it is transparent.
            LinearGradientBrush lgb = new LinearGradientBrush()
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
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
            // The property paths below address GradientStops[0] and [1], so the black stop must
            // stay first.
            lgb.GradientStops.Add(gs1);
            lgb.GradientStops.Add(gs2);
            ele.OpacityMask = lgb;

            //透明度
            Storyboard storyBoard = new Storyboard()
            {
                AutoReverse = false,
            };

            // Both stop offsets go from 0 at 0 s to 1 at 2.5 s; for example, at 1.25 s the edge
            // sits at 0.5 and the left half shows. Frames are sorted by KeyTime, so the reversed
            // Add order below does not matter.
            DoubleKeyFrame dkf1 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(0)));
            DoubleKeyFrame dkf2 = new LinearDoubleKeyFrame(1, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(2.5)));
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

            // Over the same 2.5 s, opacity rises from 0 to the element's opacity as it was when
            // the storyboard was built.
            DoubleKeyFrame dkf3 = new LinearDoubleKeyFrame(ele.Opacity, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(2.5)));
            DoubleKeyFrame dkf4 = new LinearDoubleKeyFrame(0, KeyTime.FromTimeSpan(System.TimeSpan.FromSeconds(0)));
            DoubleAnimationUsingKeyFrames dbai3 = new DoubleAnimationUsingKeyFrames();
            dbai3.KeyFrames.Add(dkf3);
            dbai3.KeyFrames.Add(dkf4);
            storyBoard.Children.Add(dbai3);
            Storyboard.SetTarget(dbai3, ele);
            Storyboard.SetTargetProperty(dbai3, new PropertyPath("(UIElement.Opacity)"));

            // At the end, Stop returns the offsets to their base value of 1, where the element is
            // fully visible under the mask, and returns opacity to its base value.
            storyBoard.FillBehavior = FillBehavior.Stop;

            storyBoard.RepeatBehavior = new RepeatBehavior(1);
            return storyBoard;
        }
    }
}
