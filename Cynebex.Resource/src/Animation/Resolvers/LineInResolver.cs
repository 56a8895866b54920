/*
 * Reveals an element in horizontal 3-pixel stripes by animating its Clip through 25 discrete
 * frames, one every 0.1 s. Each frame adds one stripe position, repeated every 75 pixels down the
 * element, to the union built so far. Odd stripe slots come first, then even ones. A frame's
 * geometry is a snapshot of the union up to that point.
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
    public class LineInResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			Size desiredSize = ele.DesiredSize;
			ObjectAnimationUsingKeyFrames objectAnimationUsingKeyFrames = new ObjectAnimationUsingKeyFrames();
			PathGeometry pathGeometry = new PathGeometry();
			// num is the number of 3-pixel rows. num4 is how many 75-pixel bands hold those rows
			// (H/75), and num5 works out to 75. Example: height 300 gives 100 rows, 4 bands and
			// spacing 75.
			double num = desiredSize.Height / 3.0;
			int num2 = 25;
			int num3 = num2 / 2;
			double num4 = num / (double)num2;
			double num5 = desiredSize.Height / num4;
			for (int i = 0; i < num2; i++)
			{
				PathGeometry pathGeometry2 = null;
				// A fractional band count runs the loop one extra time, so the last stripes can
				// fall below the element's height. With zero height the loop never runs, and every
				// frame's clip stays null.
				for (int j = 0; (double)j < num4; j++)
				{
					int num6 = 0;
					// i 0-11 pick slots 1, 3, …, 23 and i 12-24 pick slots 0, 2, …, 24, so all 25
					// slots in a band get covered. Example: i 0 with height 300 adds stripes at y
					// 3, 78, 153 and 228.
					if (i < num3)
					{
						num6 = 2 * i + 1;
					}
					else
					{
						num6 = (i - num3) * 2;
					}
					RectangleGeometry rg = new RectangleGeometry
					{
						Rect = new Rect
						{
							X = 0.0,
							Y = (double)(3 * num6) + num5 * (double)j,
							Height = 3.0,
							Width = desiredSize.Width
						}
					};
					// Geometry.Combine returns a new geometry, so earlier key frames keep their
					// smaller clips.
					pathGeometry2 = (Geometry.Combine(pathGeometry, rg, GeometryCombineMode.Union, null) as PathGeometry);
					pathGeometry = pathGeometry2;
				}
				// Frame i starts at 0.1·i s, so the last, full clip appears at 2.4 s.
				DiscreteObjectKeyFrame item = new DiscreteObjectKeyFrame(pathGeometry2, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5 / (double)num2 * (double)i)));
				objectAnimationUsingKeyFrames.KeyFrames.Add(item);
			}
			storyboard.Children.Add(objectAnimationUsingKeyFrames);
			Storyboard.SetTarget(objectAnimationUsingKeyFrames, ele);
			Storyboard.SetTargetProperty(objectAnimationUsingKeyFrames, new PropertyPath("Clip"));
			storyboard.FillBehavior = FillBehavior.Stop;
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
