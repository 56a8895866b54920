/*
 * Win32 interop for sending messages to another window: the COPYDATASTRUCT layout used with
 * WM_COPYDATA, custom message ids, and SendMessage bound to user32's ANSI SendMessageA.
 */
using System.Runtime.InteropServices;

namespace Ralnebex.Data
{
    public struct COPYDATASTRUCT
    {
        public System.IntPtr dwData;

        public int cbData;

        /// <summary>
        /// Marshalled as an ANSI string to match SendMessageA; nothing here derives cbData from it,
        /// so the sender sets it.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }

    public static class InfraredMethods
    {
        public const int WM_MOVEInfrared = 0x1001;

        public const int WM_COPYDATA = 0x4A;

        public const int WM_CLOSE = 0x1002;

        public const int WM_INFRARED_LOADED = 0x1003;

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(System.IntPtr hwnd, int wMsg, System.IntPtr wParam, ref COPYDATASTRUCT lParam);
    }
}
