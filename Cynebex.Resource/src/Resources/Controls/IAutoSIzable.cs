using System.Windows;

namespace Cynebex.Resource.Resources.Controls
{
    public interface IAutoSIzable
    {
        /// <summary>
        /// 开始移动或者缩放
        /// </summary>
        void StartMoving();

        /// <summary>
        /// 结束移动或者缩放
        /// </summary>
        /// <returns>新大小</returns>
        Size EndMoving();
    }
}
