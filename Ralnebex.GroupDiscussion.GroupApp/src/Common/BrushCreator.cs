/*
 * Hands out one shared, frozen brush per color string, creating it on first request under a lock.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// 按颜色字符串（如"#010000"）创建并缓存冻结的画刷
    /// </summary>
    internal static class BrushCreator
    {
        private static readonly Dictionary<string, Brush> brushes = new Dictionary<string, Brush>();

        public static Brush GetOrCreate(string color)
        {
            lock (brushes)
            {
                if (!brushes.TryGetValue(color, out Brush brush))
                {
                    // A string that ColorConverter cannot parse throws here before anything is
                    // cached, so the next call with it throws again.
                    brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                    // Freezing makes the brush read-only, so the one cached instance can be used
                    // from any thread.
                    brush.Freeze();
                    brushes[color] = brush;
                }
                return brush;
            }
        }
    }
}
