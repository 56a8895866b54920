/*
 * Pairs a FontFamily with a display name, taking the family name stored under the zh-cn language
 * key when present.
 */
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.WorkArounds
{
    /// <summary>
    /// 为了解决 “集合已修改；可能无法执行枚举操作”问题
    /// https://stackoverflow.com/questions/7016965/how-to-work-around-there-is-no-fontsoruce-property-in-wpf
    /// </summary>
    public class FontViewModel
    {
        public FontFamily font { get; private set; }

        public FontViewModel(FontFamily font)
        {
            this.font = font;

            var zhcn = font.FamilyNames.Keys.FirstOrDefault(p => p.ToString() == "zh-cn");

            // Otherwise the first stored name is used; a family with no names makes FirstOrDefault
            // return null and ToString throw.
            if (zhcn != null)
                Name = font.FamilyNames[zhcn];
            else
                Name = font.FamilyNames.Values.FirstOrDefault().ToString();
        }

        public string Name { get; set; }
    }
}
