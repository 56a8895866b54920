namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 本地事件接口
    /// </summary>
    /// <typeparam name="TEvent"></typeparam>
    public interface ILocalEventHandler<in TEvent>
    {
        /// <summary>
        /// Runs synchronously on the publisher's call.
        /// </summary>
        void HandleEvent(TEvent eventData);
    }
}
