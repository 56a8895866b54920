/*
 * Lists the subject-specific extension kinds and the chart styles a statistic extension can take,
 * each value pinned to an explicit number and given a Chinese Description label for display.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Cynebex.Data;
using Cynebex.Resource.Resources.Controls;

namespace Cynebex.Resource.Resources.WorkArounds
{
    /// <summary>
    /// 多学科类型
    /// </summary>
    public enum SciExtensionType
    {
        [Description("拼音田字格")]
        Character = 0,

        [Description("拼音")]
        Pinyin = 1,

        [Description("数学键盘")]
        Math = 2,

        [Description("统计图")]
        Statistic = 3,

        [Description("解方程")]
        Equation = 4,

        [Description("课堂提问")]
        AFTQuestion = 5,

        [Description("拼音乐谱")]
        LEBU = 6,

        [Description("动漫角色")]
        Cartoon = 7,

        /// <summary>
        /// Last explicit value; numbers run consecutively from zero, so a new kind would take 9 and
        /// existing values keep their meaning.
        /// </summary>
        [Description("教学画板卡片")]
        TeachingDrawingBoardCard = 8,
    }
       

    /// <summary>
    /// 统计图类型
    /// </summary>
    public enum StatisticExtensionType
    {
        /// <summary>
        /// 柱状图
        /// </summary>
        [Description("柱状图")]
        Bar = 0,

        /// <summary>
        /// 折线图
        /// </summary>
        [Description("折线图")]
        Line = 1,

        /// <summary>
        /// 饼状图
        /// </summary>
        [Description("饼状图")]
        Pie = 2,

    }
}
