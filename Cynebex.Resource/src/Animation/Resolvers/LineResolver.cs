/*
 * Moves an element along the path segments supplied in animationConfig.Data. Two
 * DoubleAnimationUsingPath timelines share one PathGeometry and feed its X and Y coordinates into
 * the TranslateTransform at index 3 of the element's RenderTransform group over 2.5 s. The result
 * plays once and, by default, holds the last point.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Cynebex.Resource.Animation.Resolvers
{
    public class LineResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			// With no segments there is nothing to follow, so the method returns null and callers
			// must handle that.
			if (animationConfig.Data.Count == 0)
			{
				return null;
			}
			Storyboard storyboard = new Storyboard();
			DoubleAnimationUsingPath doubleAnimationUsingPath = new DoubleAnimationUsingPath();
			doubleAnimationUsingPath.Duration = new Duration(new TimeSpan(0, 0, 5));
			PathGeometry pathGeometry = new PathGeometry();
			PathSegmentCollection pathSegmentCollection = new PathSegmentCollection(animationConfig.Data);
			// The figure's StartPoint is left at its default of (0, 0), so the element starts at
			// its laid-out spot and each path point is an offset from there.
			pathGeometry.Figures.Add(new PathFigure
			{
				Segments = pathSegmentCollection
			});
			DoubleAnimationUsingPath doubleAnimationUsingPath2 = new DoubleAnimationUsingPath();
			DoubleAnimationUsingPath doubleAnimationUsingPath3 = new DoubleAnimationUsingPath();
			// One animation reads the path's X coordinate and the other its Y. They run over the
			// same geometry and duration, so they stay in step.
			doubleAnimationUsingPath2.Source = PathAnimationSource.X;
			doubleAnimationUsingPath3.Source = PathAnimationSource.Y;
			doubleAnimationUsingPath2.PathGeometry = pathGeometry;
			doubleAnimationUsingPath3.PathGeometry = pathGeometry;
			doubleAnimationUsingPath2.Duration = TimeSpan.FromSeconds(2.5);
			doubleAnimationUsingPath3.Duration = TimeSpan.FromSeconds(2.5);
			Storyboard.SetTarget(doubleAnimationUsingPath2, ele);
			Storyboard.SetTarget(doubleAnimationUsingPath3, ele);
			// Both paths expect a TransformGroup whose child at index 3 is a TranslateTransform.
			Storyboard.SetTargetProperty(doubleAnimationUsingPath2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
			Storyboard.SetTargetProperty(doubleAnimationUsingPath3, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
			storyboard.Children.Add(doubleAnimationUsingPath2);
			storyboard.Children.Add(doubleAnimationUsingPath3);
			storyboard.FillBehavior = FillBehavior.Stop;
			// When holdend is false, which is the default, the element stays at the path's end
			// point. When it is true, the offsets return to their base values after 2.5 s.
			if (!holdend)
			{
				storyboard.FillBehavior = FillBehavior.HoldEnd;
			}
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
