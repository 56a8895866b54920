namespace Cynebex.Data
{
    /// <summary>
    /// 功能模式
    /// </summary>
    public enum FunctionMode
    {
        /// <summary>
        /// Lite is the reduced function mode.
        /// </summary>
        Standard,
        Lite,
    }
}
