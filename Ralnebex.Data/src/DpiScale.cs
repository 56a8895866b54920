/*
 * Immutable pair of horizontal and vertical scale factors relative to 96 DPI, from which the
 * pixels-per-inch values are derived on each read.
 */
namespace Ralnebex.Data
{
    /// <summary>
    /// 提供有关屏幕的 DPI 设置的信息。
    /// </summary>
    public class DpiScale
    {
        /// <summary>
        /// Scale factors where 1.0 means 96 DPI; PixelsPerInchX multiplies back, so 1.25 gives 120.
        /// </summary>
        private readonly double _dpiScaleX;
        private readonly double _dpiScaleY;

        /// <summary>
        /// 获取当前的水平 DPI 设置。
        /// </summary>
        public double DpiScaleX => _dpiScaleX;

        /// <summary>
        /// 获取当前的垂直 DPI 设置。
        /// </summary>
        public double DpiScaleY => _dpiScaleY;

        /// <summary>
        /// 获取与 DPI 设置相对应的每个逻辑单位的物理单位数。
        /// </summary>
        public double PixelsPerInchX => 96 * DpiScaleX;

        /// <summary>
        /// 获取与 DPI 设置对应的每个逻辑单位的物理单位数。
        /// </summary>
        public double PixelsPerInchY => 96 * DpiScaleY;

        /// <summary>
        /// 初始化 DpiScale 类的新实例。
        /// </summary>
        /// <param name="dpiScaleX">水平 DPI 设置。</param>
        /// <param name="dpiScaleY">垂直 DPI 设置。</param>
        public DpiScale(double dpiScaleX, double dpiScaleY)
        {
            // Values are stored as given, with no range check, so zero or negative inputs pass
            // straight through.
            _dpiScaleX = dpiScaleX;
            _dpiScaleY = dpiScaleY;
        }
    }
}
