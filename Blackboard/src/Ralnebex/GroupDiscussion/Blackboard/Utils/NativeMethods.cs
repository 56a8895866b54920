/*
 * Declares two user32 window functions, one to re-parent a window and one to move, size or reorder
 * it.
 */
namespace Ralnebex.GroupDiscussion.Blackboard.Utils
{
    using System;
    using System.Runtime.InteropServices;

    internal class NativeMethods
    {
        #region External API

        [DllImport("user32", EntryPoint = "SetParent")]
        public static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// x and y set the position, cx and cy set the size, hwndInsertAfter sets the z-order, and
        /// wFlags holds the SWP_ flags that choose which of these apply.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowPos")]
        public static extern int SetWindowPos(IntPtr hWnd, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, int wFlags); 

        #endregion
    }
}
