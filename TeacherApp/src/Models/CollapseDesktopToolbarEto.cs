namespace Ralnebex.GroupDiscussion.Models
{
    /// <summary>
    /// Request to collapse the desktop toolbar; it carries no data.
    /// </summary>
    public class CollapseDesktopToolbarEto
    {
    }
}
