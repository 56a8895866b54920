/*
 * Immutable pair of horizontal and vertical DPI scale factors, with pixels per inch derived by
 * multiplying back by 96.
 */
namespace Cynebex.Data
{
    /// <summary>
    /// 记录某窗口的dpi缩放情况
    /// </summary>
    public class DpiScale
    {
        private readonly double _dpiScaleX;
        private readonly double _dpiScaleY;

        public double DpiScaleX
        {
            get { return _dpiScaleX; }
        }

        public double DpiScaleY
        {
            get { return _dpiScaleY; }
        }

        /// <summary>
        /// Example: a scale of 1.25 gives 96 * 1.25 = 120 pixels per inch.
        /// </summary>
        public double PixelsPerInchX
        {
            get { return 96*DpiScaleX; }
        }

        public double PixelsPerInchY
        {
            get { return 96*DpiScaleY; }
        }

        public DpiScale(double dpiScaleX, double dpiScaleY)
        {
            _dpiScaleX = dpiScaleX;
            _dpiScaleY = dpiScaleY;
        }
    }
}
