/*
 * Runs a handler for an event whose type is known only at run time. It builds a
 * DistributedEventHandlerMethodExecutor<T> for that type through reflection and caches it for
 * later calls.
 */
namespace Cynebex.EventBus
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    internal class EventHandlerInvoker : IEventHandlerInvoker
    {
        private readonly ConcurrentDictionary<string, IEventHandlerMethodExecutor> _cache;

        public EventHandlerInvoker()
        {
            this._cache = new ConcurrentDictionary<string, IEventHandlerMethodExecutor>();
        }

        public async Task InvokeAsync(IEventHandler eventHandler, object eventData, Type eventType)
        {
            // The key joins the handler type and event type names, e.g. "App.Handler-App.Event".
            // Reflection runs only on the first call for each pair, and later calls reuse the
            // cached executor.
            var executor = this._cache.GetOrAdd(
                $"{eventHandler.GetType().FullName}-{eventType.FullName}",
                valueType =>
                {
                    var executorType = typeof(DistributedEventHandlerMethodExecutor<>).MakeGenericType(eventType);
                    return Activator.CreateInstance(executorType) as IEventHandlerMethodExecutor;
                });

            await executor.ExecutorAsync(eventHandler, eventData);
        }
    }
}
