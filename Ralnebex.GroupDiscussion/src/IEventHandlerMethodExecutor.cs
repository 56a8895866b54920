/*
 * Exposes an asynchronous delegate that runs a handler with one parameter.
 */
namespace Ralnebex.GroupDiscussion
{
    public interface IEventHandlerMethodExecutor
    {
        EventHandlerMethodExecutorAsync ExecutorAsync { get; }
    }
}
