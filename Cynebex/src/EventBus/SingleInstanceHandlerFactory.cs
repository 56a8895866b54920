/*
 * Wraps one handler so that each GetHandler call returns that same instance; the bus compares
 * HandlerInstance by reference to unsubscribe.
 */
namespace Cynebex.EventBus
{
    public class SingleInstanceHandlerFactory : IEventHandlerFactory
    {
        public IEventHandler HandlerInstance { get; }

        public SingleInstanceHandlerFactory(IEventHandler handler)
        {
            this.HandlerInstance = handler;
        }

        public IEventHandler GetHandler()
        {
            return this.HandlerInstance;
        }
    }
}
