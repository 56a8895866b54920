/*
 * Holds the persisted pen type, thickness index and color; each setter drops any value it rejects,
 * so the last valid value is kept.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Ralnebex.GroupDiscussion.Blackboard.Settings
{
    /// <summary>
    /// 笔迹设置
    /// </summary>
    class InkSettings
    {
        /// <summary>
        /// 获取或设置笔类型
        /// </summary>
        public int? InkType
        {
            get
            {
                return _inkType;
            }

            set
            {
                // Null and anything outside 0 to 2 are ignored.
                if (value >= 0 && value <= 2)
                {
                    _inkType = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置笔粗细
        /// </summary>
        public int? InkThickness
        {
            get
            {
                return _inkThickness;
            }

            set
            {
                // Uses the same 0 to 2 range, which matches the three entries of InkThicknesses.
                if (value >= 0 && value <= 2)
                {
                    _inkThickness = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置笔颜色
        /// </summary>
        public Color? InkColor
        {
            get
            {
                return _inkColor;
            }

            set
            {
                // Null and fully transparent colors (alpha 0) are ignored.
                if (value?.A > 0)
                {
                    _inkColor = value;
                }
            }
        }

        /// <summary>
        /// Stroke widths selected by InkThickness; index 1, for example, gives 6.
        /// </summary>
        public static List<double> InkThicknesses = new List<double>
        {
            2,6,10
        };

        private int? _inkType;
        private int? _inkThickness;
        private Color? _inkColor;
    }
}
