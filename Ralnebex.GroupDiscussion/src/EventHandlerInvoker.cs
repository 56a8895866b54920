/*
 * Dispatches a deserialized event object to a handler. For each pair of handler type and event
 * type, it builds a closed DistributedEventHandlerMethodExecutor by reflection once, then reuses
 * it from a concurrent cache.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    internal class EventHandlerInvoker : IEventHandlerInvoker
    {
        private readonly ConcurrentDictionary<string, IEventHandlerMethodExecutor> _cache;

        public EventHandlerInvoker()
        {
            _cache = new ConcurrentDictionary<string, IEventHandlerMethodExecutor>();
        }

        public async Task InvokeAsync(IEventHandler eventHandler, object eventData, System.Type eventType)
        {
            // 每个eventHandler与eventType确认唯一key
            var cacheKey = eventHandler.GetType().FullName + "-" + eventType.FullName;

            var executor = _cache.GetOrAdd(cacheKey, _ =>
            {
                // Only the event type closes the generic executor; the handler type just makes the
                // cache key finer.
                var type = typeof(DistributedEventHandlerMethodExecutor<>).MakeGenericType(eventType);

                return (IEventHandlerMethodExecutor)System.Activator.CreateInstance(type);
            });

            await executor.ExecutorAsync(eventHandler, eventData);
        }
    }
}
