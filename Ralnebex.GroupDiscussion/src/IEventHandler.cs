namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 事件处理器标记接口
    /// </summary>
    public interface IEventHandler
    {
    }
}
