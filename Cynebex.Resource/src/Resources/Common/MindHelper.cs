/*
 * Provides one shared, lazily built list of mind-map node themes, each pairing a MindTheme value
 * with a solid color brush. The list is created on the first read of MindThemeCollection and the
 * same instance is returned afterward, so changes made by any caller are seen by all of them.
 */
using Cynebex.Data.Model;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 脑图辅助类
    /// </summary>
    public class MindHelper
    {
        private static ObservableCollection<MindThemeItem> _MindThemeCollection;

        /// <summary>
        /// 脑图节点主题
        /// </summary>
        public static ObservableCollection<MindThemeItem> MindThemeCollection
        {
            get
            {
                if (_MindThemeCollection == null)
                {
                    GenMindThemeCollection();
                }
                return _MindThemeCollection;
            }
        }

        /// <summary>
        /// Replaces the backing field with a new list of six themes in fixed order: Primary,
        /// Success, Warning, Danger, Info, GreenSea; the getter calls it only while the field is
        /// null.
        /// </summary>
        private static void GenMindThemeCollection()
        {
            _MindThemeCollection = new ObservableCollection<MindThemeItem>()
            {
                new MindThemeItem(){
                    // Colors are given as RGB bytes, for example 66,139,202 for Primary, and
                    // Color.FromRgb makes them fully opaque.
                    Theme=MindTheme.Primary,
                    Color=new SolidColorBrush(Color.FromRgb(66,139,202))
                },
                  new MindThemeItem(){
                    Theme=MindTheme.Success,
                    Color=new SolidColorBrush(Color.FromRgb(92,184,92))
                },
                    new MindThemeItem(){
                    Theme=MindTheme.Warning,
                    Color=new SolidColorBrush(Color.FromRgb(240,173,78))
                },
                      new MindThemeItem(){
                    Theme=MindTheme.Danger,
                    Color=new SolidColorBrush(Color.FromRgb(217,83,79))
                },
                        new MindThemeItem(){
                    Theme=MindTheme.Info,
                    Color=new SolidColorBrush(Color.FromRgb(93,192,222))
                },
                          new MindThemeItem(){
                    Theme=MindTheme.GreenSea,
                    Color=new SolidColorBrush(Color.FromRgb(26,188,156))
                },
            };
        }
    }
}
