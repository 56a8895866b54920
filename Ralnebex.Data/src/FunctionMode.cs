/*
 * Two function modes: Standard is zero and Lite is implicitly one.
 */
namespace Ralnebex.Data
{
    public enum FunctionMode
    {
        Standard = 0,
        Lite
    }
}
