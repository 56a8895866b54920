namespace Ralnebex.GroupDiscussion.Utils
{
    /// <summary>
    /// 提示窗口标记接口
    /// </summary>
    public interface INoticeWindow
    {
    }

    /// <summary>
    /// 不作为提示窗口Owner的窗口标记接口
    /// </summary>
    public interface INonOwnerOfNoticeWindow
    {
    }
}
