using System.Drawing;

namespace Ralnebex.GroupDiscussion.Properties
{
    /// <summary>
    /// The app's resources. No logo image ships with the code, so the tray icon is the system's
    /// application icon.
    /// </summary>
    internal class Resources
    {
        internal static Icon logo => SystemIcons.Application;
    }
}
