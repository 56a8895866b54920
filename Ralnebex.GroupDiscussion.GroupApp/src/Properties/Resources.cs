/*
 * Supplies the tray icon from the standard application icon in System.Drawing.SystemIcons.
 */
using System.Drawing;

namespace Ralnebex.GroupDiscussion.Properties
{
    /// <summary>
    /// 程序资源。原logo图标不在仓库中，托盘图标用系统的程序图标代替。
    /// </summary>
    internal static class Resources
    {
        internal static Icon logo => SystemIcons.Application;
    }
}
