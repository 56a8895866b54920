namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 事件总线
    /// </summary>
    public interface IEventBus
    {
    }
}
