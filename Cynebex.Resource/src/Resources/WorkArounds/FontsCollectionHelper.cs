using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.WorkArounds
{
    /// <summary>
    /// 字体集合: the system fonts, read once (see FontViewModel for why they are not enumerated live).
    /// </summary>
    public static class FontsCollectionHelper
    {
        private const string DefaultFontName = "Microsoft YaHei";

        private static FontFamily _default;

        /// <summary>
        /// Microsoft YaHei (微软雅黑) where it is installed, else the system's message font.
        /// </summary>
        public static FontFamily GetDefault()
        {
            if (_default == null)
            {
                _default = Fonts.SystemFontFamilies.ToList().FirstOrDefault(p => p.Source == DefaultFontName)
                           ?? SystemFonts.MessageFontFamily;
            }
            return _default;
        }
    }
}
