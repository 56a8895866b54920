using System;
using System.Runtime.InteropServices;

namespace Cynebex.Data
{
    /// <summary>
    /// 接收的结构体
    /// </summary>
    public struct COPYDATASTRUCT
    {
        /// <summary>
        /// Layout of the Windows WM_COPYDATA payload; lpData is sent as an ANSI string, to match
        /// SendMessageA.
        /// </summary>
        public IntPtr dwData;

        public int cbData;

        [MarshalAs(UnmanagedType.LPStr)]//设置封送方式
        public string lpData;
    }


    public static class InfraredMethods
    {

        /// <summary>
        /// 发送windows消息
        /// </summary>
        /// <param name="hwnd">收到消息的目标窗口指针</param>
        /// <param name="wMsg">具体的消息标识</param>
        /// <param name="wParam">可附加的参数1，通常用于传递资源标识</param>
        /// <param name="lParam">可附加的参数2，通常用于传递指针参数</param>
        /// <returns></returns>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        /// <summary>
        /// 窗体消息映射值
        /// </summary>
        public const int WM_MOVEInfrared = 0x1001;//窗体移动时的消息值
        /// <summary>
        /// Standard Windows message number; the other values are private messages shared with the
        /// companion window.
        /// </summary>
        public const int WM_COPYDATA = 0x4A;
        public const int WM_CLOSE = 0x1002;//窗体关闭时的消息值
        public const int WM_INFRARED_LOADED = 0x1003;//冲印台窗体加载完成时的消息值

    }
}
