/*
 * Builds a 2.5 s storyboard that spirals an element in to its current Canvas position, along five
 * concentric circles that shrink to a point there. Canvas.Left and Canvas.Top follow one shared
 * path geometry, one reading its X and the other its Y, so the two stay in step.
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
    public class HelixInResolver : IResolver
    {
        public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            Storyboard sb = new Storyboard();

            var oldPoint = new Point(Canvas.GetLeft(ele), Canvas.GetTop(ele));
            // The radius is the largest gap from the element's point to 0 or 1280 horizontally and
            // to 0 or 720 vertically. At (300, 200) this is max(300, 980, 200, 520) = 980.
            var xScreenMin = Math.Max(oldPoint.X, 1280 - oldPoint.X);
            var roundTri = Math.Abs(Math.Max(Math.Max(oldPoint.Y, 720 - oldPoint.Y), xScreenMin));



            PathGeometry pg = new PathGeometry();
            // The rings are centred on the element's own position because the path values are
            // written straight into Canvas.Left and Canvas.Top rather than added as offsets. With
            // radius 980 they shrink through 980, 735, 490, 245 and 0.
            var p1 = new EllipseGeometry() { Center = oldPoint, RadiusX = roundTri, RadiusY = roundTri };
            var p2 = new EllipseGeometry() { Center = oldPoint, RadiusX = roundTri * 0.75, RadiusY = roundTri * 0.75 };
            var p3 = new EllipseGeometry() { Center = oldPoint, RadiusX = roundTri * 0.5, RadiusY = roundTri * 0.5 };
            var p4 = new EllipseGeometry() { Center = oldPoint, RadiusX = roundTri * 0.25, RadiusY = roundTri * 0.25 };
            var p5 = new EllipseGeometry() { Center = oldPoint, RadiusX = 0, RadiusY = 0 };

            pg.AddGeometry(p1);
            pg.AddGeometry(p2);
            pg.AddGeometry(p3);
            pg.AddGeometry(p4);
            pg.AddGeometry(p5);

            DoubleAnimationUsingPath aptx = new DoubleAnimationUsingPath();
            DoubleAnimationUsingPath apty = new DoubleAnimationUsingPath();

            aptx.Source = PathAnimationSource.X;
            apty.Source = PathAnimationSource.Y;
            aptx.PathGeometry = pg;
            apty.PathGeometry = pg;



            // Progress along the path is spread by length, so the larger outer rings take most of
            // the 2.5 s.
            aptx.Duration = TimeSpan.FromSeconds(2.5);
            apty.Duration = TimeSpan.FromSeconds(2.5);

            Storyboard.SetTarget(aptx, ele);
            Storyboard.SetTarget(apty, ele);
            Storyboard.SetTargetProperty(aptx, new PropertyPath("(Canvas.Left)"));
            Storyboard.SetTargetProperty(apty, new PropertyPath("(Canvas.Top)"));

            sb.Children.Add(aptx);
            sb.Children.Add(apty);

            sb.FillBehavior = FillBehavior.Stop;
            sb.RepeatBehavior = new RepeatBehavior(1);
            return sb;
        }
    }
}
