/*
 * Builds on first read one shared list of ZoomLevel entries, one per ZoomLevelEnum member.
 */
using Cynebex.Data.Model;
using System;
using System.Collections.ObjectModel;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 缩放百分比帮助类
    /// </summary>
    public static class ZoomLevelHelper
    {
        private static ObservableCollection<ZoomLevel> _levelCollection;

        /// <summary>
        /// 等级列表
        /// </summary>
        public static ObservableCollection<ZoomLevel> LevelCollection
        {
            get
            {
                if (_levelCollection == null)
                {
                    // Set before GenLevels, which writes to the field directly.
                    _levelCollection = new ObservableCollection<ZoomLevel>();
                    GenLevels();
                }
                return _levelCollection;
            }
        }

        private static void GenLevels()
        {
            foreach (ZoomLevelEnum level in Enum.GetValues(typeof(ZoomLevelEnum)))
            {
                // Description is the member name and Value its underlying integer, so a member
                // whose value is 150 yields Value 150.
                _levelCollection.Add(new ZoomLevel { Description = level.ToString(), Value = (int)level });
            }
        }
    }
}
