using System.Collections.Generic;

namespace Cynebex.Resource.Resources
{
    /// <summary>
    /// 字号设置: the font sizes the edit bar's font-size slider offers, smallest first.
    /// </summary>
    public static class FontSizeSet
    {
        public static List<double> FontSizeSettings { get; } = new List<double>
        {
            12, 14, 16, 18, 20, 24, 28, 32, 36, 40, 48, 56, 64, 72
        };
    }
}
