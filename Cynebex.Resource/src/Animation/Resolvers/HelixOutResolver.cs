/*
 * Builds a 2.5 s storyboard that spirals an element outward from where it stands, along five
 * concentric circles, ending on the largest ring. The X and Y of one shared path drive the
 * TranslateTransform at index 3 of the element's RenderTransform group, so Canvas.Left and
 * Canvas.Top do not change.
 */
using Cynebex.Data.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class HelixOutResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();

            var oldPoint = new Point(Canvas.GetLeft(ele), Canvas.GetTop(ele));
            var xScreenMin = Math.Max(oldPoint.X, 1280 - oldPoint.X);
            // This uses the same radius rule as the helix-in: at Left 300 and Top 200 the radius
            // is max(300, 980, 200, 520) = 980.
            var roundTri = Math.Abs(Math.Max(Math.Max(oldPoint.Y, 720 - oldPoint.Y), xScreenMin));



            PathGeometry pg = new PathGeometry();
            // The rings are centred at (0, 0) because their points are offsets. In the example the
            // radii are 980, 735, 490, 245 and 0.
            var p1 = new EllipseGeometry() { Center = new Point(0, 0), RadiusX = roundTri, RadiusY = roundTri };
            var p2 = new EllipseGeometry() { Center = new Point(0, 0), RadiusX = roundTri * 0.75, RadiusY = roundTri * 0.75 };
            var p3 = new EllipseGeometry() { Center = new Point(0, 0), RadiusX = roundTri * 0.5, RadiusY = roundTri * 0.5 };
            var p4 = new EllipseGeometry() { Center = new Point(0, 0), RadiusX = roundTri * 0.25, RadiusY = roundTri * 0.25 };
            var p5 = new EllipseGeometry() { Center = new Point(0, 0), RadiusX = 0, RadiusY = 0 };

            // The rings are added smallest first, so the motion starts at offset 0, the element's
            // own position, and finishes on the full-radius ring. The helix-in adds them in the
            // opposite order.
            pg.AddGeometry(p5);
            pg.AddGeometry(p4);
            pg.AddGeometry(p3);
            pg.AddGeometry(p2);
            pg.AddGeometry(p1);

            DoubleAnimationUsingPath aptx = new DoubleAnimationUsingPath();
            DoubleAnimationUsingPath apty = new DoubleAnimationUsingPath();

            aptx.Source = PathAnimationSource.X;
            apty.Source = PathAnimationSource.Y;
            aptx.PathGeometry = pg;
            apty.PathGeometry = pg;



            // Progress follows path length, so the outer rings take most of the 2.5 s.
            aptx.Duration = TimeSpan.FromSeconds(2.5);
            apty.Duration = TimeSpan.FromSeconds(2.5);

            Storyboard.SetTarget(aptx, ele);
            Storyboard.SetTarget(apty, ele);
            // The path's points are offsets centred on the origin; they add on top of the
            // element's position rather than replacing it.
            Storyboard.SetTargetProperty(aptx, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            Storyboard.SetTargetProperty(apty, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)" ));

            sb.Children.Add(aptx);
            sb.Children.Add(apty);

            // Stop would drop the offset back to its base value when the storyboard ends and
            // return the element to its place, while HoldEnd leaves it on the outer ring.
            sb.FillBehavior = FillBehavior.Stop;
            if (!holdend)
                sb.FillBehavior = FillBehavior.HoldEnd;

            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
