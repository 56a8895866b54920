/*
 * Reflection presets with explicit, non-contiguous numbers; None is zero and the rest range from
 * 1040 to 2200.
 */
namespace Ralnebex.Data.Model
{
    /// <summary>
    /// http://w3help.org/zh-cn/causes/SD9022
    /// </summary>
    public enum ReflectionType
    {
                None=0,
        p40 = 1040,

        p60 = 1060,

        p100 = 1100,

        mp40 = 2040,

        mp60 = 2060,

        mp100 = 2200,
    }
}
