/*
 * Casts an untyped handler and event back to IDistributedEventHandler<TEvent> and TEvent, so the
 * invoker can call HandleEventAsync for a type known only at run time; a mismatched pair throws
 * InvalidCastException.
 */
namespace Cynebex.EventBus
{
    using System.Threading.Tasks;

    public class DistributedEventHandlerMethodExecutor<TEvent> : IEventHandlerMethodExecutor
        where TEvent : class
    {
        public EventHandlerMethodExecutorAsync ExecutorAsync 
            => ((IEventHandler target, object parameter) =>
            {
                return ((IDistributedEventHandler<TEvent>)target).HandleEventAsync((TEvent)parameter);
            });
        public Task ExecuteAsync(IEventHandler target, TEvent parameters) 
            => ExecutorAsync(target, parameters);
    }
}
