/*
 * Declares the user32 and dwmapi functions and the constants needed to read and change a window's
 * extended style and to check whether desktop composition is on.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// 窗口样式相关的Win32接口
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// DwmIsCompositionEnabled is imported with PreserveSig set to false, so a failing HRESULT
        /// is thrown as an exception and the bool is the function's out value.
        /// </summary>
        public static class Dwmapi
        {
            /// <summary>
            /// 桌面合成（DWM）是否开启
            /// </summary>
            [DllImport("dwmapi.dll", PreserveSig = false)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool DwmIsCompositionEnabled();
        }

        public static class User32
        {
            /// <summary>
            /// Both the plain and the Ptr entry points are declared; the public wrappers below
            /// choose between them at run time from IntPtr.Size.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
            private static extern IntPtr GetWindowLong32(IntPtr hWnd, GetWindowLongFields nIndex);

            [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
            private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, GetWindowLongFields nIndex);

            [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
            private static extern IntPtr SetWindowLong32(IntPtr hWnd, GetWindowLongFields nIndex, IntPtr dwNewLong);

            [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
            private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, GetWindowLongFields nIndex, IntPtr dwNewLong);

            /// <summary>
            /// 32位进程没有GetWindowLongPtr导出，改用GetWindowLong
            /// </summary>
            public static IntPtr GetWindowLongPtr(IntPtr hWnd, GetWindowLongFields nIndex)
                => IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : GetWindowLong32(hWnd, nIndex);

            /// <summary>
            /// Uses the same test as GetWindowLongPtr: an 8-byte IntPtr means a 64-bit process and
            /// SetWindowLongPtr, otherwise SetWindowLong, whose 32-bit result is returned in an
            /// IntPtr.
            /// </summary>
            public static IntPtr SetWindowLongPtr(IntPtr hWnd, GetWindowLongFields nIndex, IntPtr dwNewLong)
                => IntPtr.Size == 8 ? SetWindowLongPtr64(hWnd, nIndex, dwNewLong) : SetWindowLong32(hWnd, nIndex, dwNewLong);
        }

        public enum GetWindowLongFields
        {
            /// <summary>
            /// 扩展窗口样式
            /// </summary>
            GWL_EXSTYLE = -20
        }

        /// <summary>
        /// WM_STYLECHANGED的lParam
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct STYLESTRUCT
        {
            /// <summary>
            /// styleOld and styleNew hold the style bits before and after the change, and
            /// LayoutKind.Sequential keeps them in the order the native struct uses.
            /// </summary>
            public int styleOld;
            public int styleNew;
        }

        public enum windowStyles
        {
            /// <summary>
            /// Set together through GWL_EXSTYLE, WS_EX_LAYERED and WS_EX_TRANSPARENT let mouse
            /// input pass through the window to whatever lies below it.
            /// </summary>
            WS_EX_TRANSPARENT = 0x00000020,
            WS_EX_LAYERED = 0x00080000
        }
    }
}
