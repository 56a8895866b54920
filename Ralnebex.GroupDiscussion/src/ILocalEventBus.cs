/*
 * In-process bus contract whose Publish returns void. Subscriptions take an optional recipient
 * object, and UnsubscribeAll is keyed by the recipient alone.
 */
namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 本地客户端事件总线
    /// </summary>
    public interface ILocalEventBus : IEventBus
    {
        void Publish<TEvent>(TEvent eventData) where TEvent : class;

        void Subscribe<TEvent>(ILocalEventHandler<TEvent> handler, object recipient = null) where TEvent : class;

        void Unsubscribe<TEvent>(ILocalEventHandler<TEvent> handler, object recipient = null) where TEvent : class;

        void UnsubscribeAll(object recipient);
    }
}
