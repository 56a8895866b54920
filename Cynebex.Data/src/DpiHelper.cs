/*
 * Reads a window's DPI through a GDI+ Graphics and returns it as a scale relative to 96 DPI.
 */
using System;
using System.Drawing;

namespace Cynebex.Data
{
    /// <summary>
    /// 页面的dip和物理像素值的转换
    /// </summary>
    public static class DpiHelper
    {
        public static DpiScale GetDpi(IntPtr hwnd)
        {
            // Each axis is scaled separately, so X and Y can differ.
            using (var graphics = Graphics.FromHwnd(hwnd))
            {
                // 96dpi对应于100%的缩放，120dpi对应于125%的缩放，144dpi对应于150%的缩放
                // 缩放比例应该为实际dpi与96dpi的比值
                return new DpiScale(graphics.DpiX / 96d, graphics.DpiY / 96d);
            }
        }
    }
}
