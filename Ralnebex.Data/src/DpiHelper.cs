/*
 * Reads a window's DPI through a GDI+ Graphics and divides by the 96 DPI baseline, so 144 DPI
 * yields a scale of 1.5.
 */
using System;
using System.Drawing;

namespace Ralnebex.Data
{
    public static class DpiHelper
    {
        public static DpiScale GetDpi(IntPtr hwnd)
        {
            using (var g = Graphics.FromHwnd(hwnd))
            {
                var dpi = new DpiScale(g.DpiX / 96.0, g.DpiY / 96.0);
                return dpi;
            }
        }
    }
}
