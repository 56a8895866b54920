/*
 * Screen aspect ratios, each with its display text in a Description attribute.
 */
using System.ComponentModel;

namespace Ralnebex.Data.Model
{
    /// <summary>
    /// 分辨率比例类型
    /// </summary>
    public enum ResolutionRatioType
    {
        [Description("16:9")]
        W16H9,
        [Description("4:3")]
        W4H3
    }
}
