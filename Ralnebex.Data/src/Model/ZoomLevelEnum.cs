/*
 * Zoom percentages whose values equal their percent, e.g. Zoom125 is 125; ZoomAuto is zero.
 */
namespace Ralnebex.Data.Model
{
    /// <summary>
    /// 显示比例枚举
    /// </summary>
    public enum ZoomLevelEnum
    {
        ZoomAuto=0,
        Zoom25 = 25,
        Zoom50 = 50,
        Zoom75 = 75,
        Zoom100 = 100,

        Zoom125 = 125,

        Zoom150 = 150,
        Zoom200 = 200,
        Zoom400 = 400
    }
}
