/*
 * Enumerates the drawing aids, rulers and compasses, each value tagged with a Description label
 * for display.
 */
using System.ComponentModel;
using System.Windows;
using Cynebex.Data;

namespace Cynebex.Resource.Resources.WorkArounds
{
    /// <summary>
    /// 定规的枚举
    /// </summary>
    public enum ExtensionType
    {
        [Description("尺子")]
        Ruler = 0,

        [Description("三角尺")]
        TriRuler = 1,

        /// <summary>
        /// Same label as TriRuler; only the numeric value tells the two apart.
        /// </summary>
        [Description("三角尺")]
        TriRuler2 = 2,

        [Description("角度尺")]
        AngleRuler = 3,

        [Description("圆规")]
        compasses = 4,
    }
}
