/*
 * Invokes a handler with the event data, passing the event's type explicitly as a Type.
 */
using System;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 事件处理器调用接口
    /// </summary>
    public interface IEventHandlerInvoker
    {
        Task InvokeAsync(IEventHandler eventHandler, object eventData, Type eventType);
    }
}
