/*
 * Border line styles numbered from zero, starting with Line.
 */
namespace Ralnebex.Data.Model
{
    public enum ShapeBorder
    {
        Line = 0,
        DashDot,
        DashLine,
        DashDotLine
    }
}
