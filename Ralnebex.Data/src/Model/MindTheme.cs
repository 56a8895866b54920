/*
 * Mind-map node styles, numbered from zero starting at Primary.
 */
namespace Ralnebex.Data.Model
{
    /// <summary>
    /// 思维导图节点风格
    /// </summary>
    public enum MindTheme
    {
        Primary=0,
        Success,
        Warning,
        Danger,
        Info,
        GreenSea
    }
}
