/*
 * Moves an element along a path built from the segments in animationConfig.Data. Two path
 * animations share one geometry: one drives the X of the fourth transform in the element's
 * TransformGroup and the other drives its Y, both over 2.5 s.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class CurveResolver : IResolver
    {
        public Storyboard Resolve(Cynebex.Data.Model.AnimationPart animationConfig, UIElement ele, bool holdend = false)
        {
            // With no segments there is no path, so the method returns null, just as the service
            // does for an unknown type.
            if(animationConfig.Data.Count == 0)
            {
                return null;
            }
            Storyboard storyBoard = new Storyboard();

            PathGeometry pg = new PathGeometry();
            // The PathFigure keeps its default StartPoint of (0,0), so the path starts at the
            // element's untranslated position.
            PathSegmentCollection pshape = new PathSegmentCollection(animationConfig.Data);
            pg.Figures.Add(new PathFigure()
            {
                Segments = pshape,
            });

            // One animation reads the path's X and the other its Y. Because they share the same
            // geometry and the same 2.5 s duration, they stay in step and together trace the
            // curve.
            DoubleAnimationUsingPath daupx = new DoubleAnimationUsingPath();
            DoubleAnimationUsingPath daupy = new DoubleAnimationUsingPath();
            daupx.Source = PathAnimationSource.X;
            daupy.Source = PathAnimationSource.Y;
            daupx.PathGeometry = pg;
            daupy.PathGeometry = pg;
            daupx.Duration = TimeSpan.FromSeconds(2.5);
            daupy.Duration = TimeSpan.FromSeconds(2.5);
            Storyboard.SetTarget(daupx,ele);
            Storyboard.SetTarget(daupy, ele);

            Storyboard.SetTargetProperty(daupx, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            Storyboard.SetTargetProperty(daupy, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));

            storyBoard.Children.Add(daupx);
            storyBoard.Children.Add(daupy);

            // With holdend false, the element stays at the path's end point. With holdend true,
            // Stop returns it to its untranslated position.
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
