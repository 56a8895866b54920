using System.Windows;

namespace Cynebex.Resource.Helper 
{
     /// <summary>
    /// 图纸移动和复制数据结构
    /// </summary>
    public class MoveCopyData
    {
        /// <summary>
        /// 屏幕位置
        /// </summary>
        public Point ScreenPoint { get; set; }

        /// <summary>
        /// 拖入数据
        /// </summary>
        public string JsonData { get; set; }
    }
}
