/*
 * Handler contract for distributed events; the contravariant TEvent lets a handler of a base type
 * accept derived events.
 */
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 分布式事件处理接口
    /// </summary>
    /// <typeparam name="TEvent"></typeparam>
    public interface IDistributedEventHandler<in TEvent> : IEventHandler
    {
        Task HandleEventAsync(TEvent eventData);
    }
}
