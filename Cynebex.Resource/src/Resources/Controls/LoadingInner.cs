using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// 加载动画: a row of five dots lit one after another. It runs its own timer on the thread that
    /// creates it, so it keeps moving when Loading hosts it on a worker thread (MultithreadedUI).
    /// </summary>
    public class LoadingInner : FrameworkElement
    {
        private const int DotCount = 5;
        private static readonly Brush DotBrush = CreateBrush();
        private readonly DispatcherTimer _timer;
        private int _phase;

        public LoadingInner()
        {
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(150) };
            _timer.Tick += (s, e) =>
            {
                _phase = (_phase + 1) % DotCount;
                InvalidateVisual();
            };
            _timer.Start();
        }

        private static Brush CreateBrush()
        {
            var brush = new SolidColorBrush(Color.FromRgb(33, 150, 243));
            brush.Freeze();
            return brush;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            double width = double.IsNaN(Width) ? ActualWidth : Width;
            double height = double.IsNaN(Height) ? ActualHeight : Height;
            double step = width / DotCount;
            double radius = Math.Min(step, height) / 4;
            for (int i = 0; i < DotCount; i++)
            {
                // The lit dot is full size and opaque; the others fade with their distance behind it.
                int behind = (_phase - i + DotCount) % DotCount;
                drawingContext.PushOpacity(1d - behind * 0.18);
                drawingContext.DrawEllipse(DotBrush, null, new Point(step * (i + 0.5), height / 2), radius * (behind == 0 ? 1.3 : 1), radius * (behind == 0 ? 1.3 : 1));
                drawingContext.Pop();
            }
        }
    }
}
