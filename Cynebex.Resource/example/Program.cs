/*
 * Starts a WPF application whose window hosts an 800x600 designer canvas, with three style
 * dictionaries merged into the application resources before any control is created. When the
 * window loads, one blue border is added to the canvas at (100,100) with size 240x140. When that
 * new item loads in turn, it is given a 2500 fade-in animation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cynebex.Data.Model;
using Cynebex.Resource.Resources.Controls;

namespace Cynebex.Resource.Example
{
    /// <summary>
    /// Puts Cynebex.Resource's designer canvas on a window, adds one element to it (select, move,
    /// resize and rotate it with the mouse) and plays a fade-in on it once it is loaded.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            foreach (var dictionary in new[] { "SharedResources", "DesignedSheetStyle", "DrawingShapeStyle" })
            {
                app.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri("/Cynebex.Resource;component/src/Resources/Styles/" + dictionary + ".xaml", UriKind.Relative)
                });
            }

            var canvas = new DesignerCanvas { Width = 800, Height = 600, Background = Brushes.White };
            var window = new Window { Title = "Cynebex.Resource", Content = canvas, SizeToContent = SizeToContent.WidthAndHeight };
            window.Loaded += (s, e) =>
            {
                canvas.AddElement(new Border { Background = Brushes.SteelBlue }, new Rect(100, 100, 240, 140), false, false);
                // Takes the last DesignedItembase child of the canvas as the item that was just
                // added.
                var item = canvas.Children.OfType<DesignedItembase>().Last();
                // The handler is declared as null first so that the lambda can refer to itself
                // when it unsubscribes.
                RoutedEventHandler animate = null;
                animate = (o, a) =>
                {
                    // Loaded can fire more than once, so removing the handler keeps the animation
                    // from being assigned again.
                    item.Loaded -= animate;
                    item.SetValue(DesignedItembase.AnimationProperty,
                        new AnimationPart { Type = AnimationTypes.FadeIn, Part = AnimationPartEnum.Apperance, Duration = 2500 });
                };
                item.Loaded += animate;
            };
            app.Run(window);
        }
    }
}
