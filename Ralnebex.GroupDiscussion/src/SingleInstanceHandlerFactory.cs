/*
 * Wraps one handler instance so the event bus can treat it as a factory. GetHandler returns that
 * same object on every call, and Unsubscribe matches registrations by comparing HandlerInstance
 * references.
 */
namespace Ralnebex.GroupDiscussion
{
    internal class SingleInstanceHandlerFactory : IEventHandlerFactory
    {
        /// <summary>
        /// 获取唯一的处理程序实例
        /// </summary>
        public IEventHandler HandlerInstance { get; }

        /// <summary>
        /// 构造处理对象
        /// </summary>
        /// <param name="handler">处理对象</param>
        public SingleInstanceHandlerFactory(IEventHandler handler)
        {
            HandlerInstance = handler;
        }

        /// <summary>
        /// 获取事件处理对象
        /// </summary>
        /// <returns></returns>
        public IEventHandler GetHandler()
        {
            return HandlerInstance;
        }
    }
}
