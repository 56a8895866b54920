/*
 * Adapts a strongly typed distributed event handler to the untyped executor delegate that
 * EventHandlerInvoker calls, by casting both the handler and the event object to the closed TEvent
 * type.
 */
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    internal class DistributedEventHandlerMethodExecutor<TEvent> : IEventHandlerMethodExecutor where TEvent : class
    {
        public EventHandlerMethodExecutorAsync ExecutorAsync
        {
            get
            {
                return (target, parameter) =>
                {
                    // Throws InvalidCastException when the target does not implement
                    // IDistributedEventHandler<TEvent> or the parameter is not a TEvent.
                    return ((IDistributedEventHandler<TEvent>)target).HandleEventAsync((TEvent)parameter);
                };
            }
        }

        public Task ExecuteAsync(IEventHandler target, TEvent parameters)
        {

            return ExecutorAsync(target, parameters);
        }
    }
}
