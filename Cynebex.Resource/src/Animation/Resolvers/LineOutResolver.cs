/*
 * Hides an element stripe by stripe, the reverse of the stripe reveal. It starts from a clip
 * covering the element's whole desired size and, over 25 discrete Clip frames 0.1 s apart, removes
 * one 3-pixel stripe slot at a time, repeated every 75 pixels. By the 2.4 s frame every slot has
 * been excluded. The holdend flag then decides whether that empty clip stays in place.
 */
using Cynebex.Data.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
namespace Cynebex.Resource.Animation.Resolvers
{
    public class LineOutResolver : IResolver
	{
		public Storyboard Resolve(AnimationPart animationConfig, UIElement ele, bool holdend = false)
		{
			Storyboard storyboard = new Storyboard();
			Size desiredSize = ele.DesiredSize;
			ObjectAnimationUsingKeyFrames objectAnimationUsingKeyFrames = new ObjectAnimationUsingKeyFrames();
			PathGeometry clipGeometry = new PathGeometry();
			// The starting rectangle uses DesiredSize, so the element must already be measured.
			// Otherwise the rectangle is empty.
			clipGeometry.AddGeometry(new RectangleGeometry
			{
				Rect = new Rect(0.0, 0.0, desiredSize.Width, desiredSize.Height)
			});
			double num = desiredSize.Height / 3.0;
			int num2 = 25;
			int num3 = num2 / 2;
			double num4 = num / (double)num2;
			double num5 = desiredSize.Height / num4;
			for (int i = 0; i < num2; i++)
			{
				PathGeometry pathGeometry = null;
				for (int j = 0; (double)j < num4; j++)
				{
					int num6 = 0;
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
					// Exclude cuts the stripe out of the running clip. Each result is a new
					// geometry, so each key frame keeps the state reached at its own step.
					pathGeometry = (Geometry.Combine(clipGeometry, rg, GeometryCombineMode.Exclude, null) as PathGeometry);
					clipGeometry = pathGeometry;
				}
				// With zero height the inner loop never runs, pathGeometry stays null, and every
				// frame clears the clip.
				DiscreteObjectKeyFrame item = new DiscreteObjectKeyFrame(pathGeometry, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2.5 / (double)num2 * (double)i)));
				objectAnimationUsingKeyFrames.KeyFrames.Add(item);
			}
			storyboard.Children.Add(objectAnimationUsingKeyFrames);
			Storyboard.SetTarget(objectAnimationUsingKeyFrames, ele);
			Storyboard.SetTargetProperty(objectAnimationUsingKeyFrames, new PropertyPath("Clip"));
			storyboard.FillBehavior = FillBehavior.Stop;
			// With the default holdend false, the storyboard holds the final stripped clip.
			// Passing true keeps Stop, so the clip returns to its base value when playback ends.
			if (!holdend)
			{
				storyboard.FillBehavior = FillBehavior.HoldEnd;
			}
			storyboard.RepeatBehavior = new RepeatBehavior(1.0);
			return storyboard;
		}
	}
}
