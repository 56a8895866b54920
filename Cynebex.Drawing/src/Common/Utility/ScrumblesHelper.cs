using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Cynebex.Drawing.Common.Utility
{
    /// <summary>
    /// The eraser "crumbs": small pieces in the colour of the erased ink that fall and fade on the
    /// animation canvas of the board. The map keeps one piece per 20-unit cell for one eraser stroke.
    /// </summary>
    public static class ScrumblesHelper
    {
        private const double CellSize = 20;
        private static Canvas aniCanvas;
        private static readonly HashSet<long> map = new HashSet<long>();
        private static readonly Random random = new Random();

        public static void AddCanvas(Canvas canvas)
        {
            aniCanvas = canvas;
        }

        /// <summary>Starts a new eraser stroke: every cell may drop a piece again.</summary>
        public static void ResetMap()
        {
            map.Clear();
        }

        public static void AddPiece(Point p, Color color, double thickness)
        {
            if (aniCanvas == null)
                return;
            long cell = ((long)Math.Floor(p.X / CellSize) << 32) ^ (uint)(int)Math.Floor(p.Y / CellSize);
            if (!map.Add(cell))
                return;

            double size = Math.Max(2, Math.Min(thickness, 12));
            var move = new TranslateTransform();
            var piece = new Rectangle { Width = size, Height = size, Fill = new SolidColorBrush(color), RenderTransform = move, IsHitTestVisible = false };
            Canvas.SetLeft(piece, p.X - size / 2);
            Canvas.SetTop(piece, p.Y - size / 2);
            aniCanvas.Children.Add(piece);

            var duration = TimeSpan.FromMilliseconds(500 + random.Next(300));
            var fade = new DoubleAnimation(1, 0, duration);
            fade.Completed += (s, e) => aniCanvas.Children.Remove(piece);
            move.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(0, 40 + random.Next(40), duration) { AccelerationRatio = 1 });
            move.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(0, random.Next(-15, 16), duration));
            piece.BeginAnimation(UIElement.OpacityProperty, fade);
        }
    }
}
