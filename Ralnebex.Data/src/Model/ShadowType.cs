/*
 * Shadow presets with explicit numbers; None is zero, and declaration order differs from numeric
 * order (Skew45 is declared before Skew0).
 */
namespace Ralnebex.Data.Model
{
    /// <summary>
    /// http://w3help.org/zh-cn/causes/SD9022
    /// </summary>
    public enum ShadowType
    {
        None=0,
        Zoom = 1000,
        Translate = 2080,
        Skew45 = 3045,
        Skew0 = 3000,
        Skew135 = 3135,
    }
}
