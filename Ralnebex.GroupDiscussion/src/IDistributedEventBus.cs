/*
 * Event bus contract that publishes asynchronously, subscribes distributed handlers per event
 * type, and unsubscribes all handlers of a type at once.
 */
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    public interface IDistributedEventBus : IEventBus
    {
        Task PublishAsync<TEvent>(TEvent eventData) where TEvent : class;

        void Subscribe<TEvent>(IDistributedEventHandler<TEvent> handler) where TEvent : class;

        void Unsubscribe<TEvent>(IDistributedEventHandler<TEvent> handler) where TEvent : class;

        void UnsubscribeAll<TEvent>();
    }
}
