using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 事件处理方法异步执行委托
    /// </summary>
    public delegate Task EventHandlerMethodExecutorAsync(IEventHandler target, object parameter);
}
