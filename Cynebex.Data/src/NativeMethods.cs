/*
 * Declares the Windows functions and structures the data layer calls: a natural-order string
 * comparison from shlwapi, and user32 calls that find a window, restore it and bring it to the
 * front. The structures use sequential layout so their fields sit in native memory order, and
 * WINDOWPLACEMENT fills in its own size field when it is built with new.
 */
using System;
using System.Runtime.InteropServices;

namespace Cynebex.Data
{
    /// <summary>
    /// Windows API calls used by FileNameComparer (shlwapi) and ProcessHelper (user32).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Uses the same numbering as the showCmd field filled by GetWindowPlacement and the
        /// nCmdShow argument of ShowWindow.
        /// </summary>
        public const int SW_SHOWMINIMIZED = 2;

        public const int SW_RESTORE = 9;

        /// <summary>
        /// Field order is part of the native layout, so moving or adding a field shifts every
        /// offset after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            /// <summary>
            /// GetWindowPlacement needs length set to the struct size before the call.
            /// </summary>
            public WINDOWPLACEMENT()
            {
                // Runs only for new WINDOWPLACEMENT(). Both default(WINDOWPLACEMENT) and an array
                // element skip this constructor and leave length at 0.
                length = Marshal.SizeOf<WINDOWPLACEMENT>();
            }

            public int length;
            public int flags;
            public int showCmd;
            public POINT ptMinPosition;
            public POINT ptMaxPosition;
            public RECT rcNormalPosition;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Compares digit runs as numbers, so "file2" sorts before "file10", and the sign of the
        /// result gives the order. ExactSpelling binds the entry point by its exact W name.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int StrCmpLogicalW(string psz1, string psz2);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);
    }
}
