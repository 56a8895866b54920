/*
 * Holds the board's persisted choices: the built-in background index, the custom background path
 * and which side the toolbar sits on.
 */
using System;
using System.Linq;
using Ralnebex.GroupDiscussion.Blackboard.Models;

namespace Ralnebex.GroupDiscussion.Blackboard.Settings
{
    /// <summary>
    /// 板书设置
    /// </summary>
    class BoardSettings
    {

        /// <summary>
        /// 获取或设置背景索引
        /// </summary>
        public int? BackgroundIndex
        {
            get
            {
                return _backgroundIndex;
            }

            set
            {
                // With three resources only 0 to 2 are stored; out-of-range values and null fail
                // the comparison and leave the previous index in place.
                if (value >= 0 && value < BackgroundHelper.BackgroundResources.Count)
                {
                    _backgroundIndex = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置自定义背景路径
        /// </summary>
        public string BackgroundPath
        {
            get; set;
        }

        /// <summary>
        /// 获取或设置工具栏是否靠左
        /// </summary>
        public bool? ToolbarOnLeft
        {
            get; set;
        }

        private int? _backgroundIndex;
    }
}
