/*
 * Supplies an event handler instance through a single parameterless GetHandler call.
 */
namespace Ralnebex.GroupDiscussion
{
    public interface IEventHandlerFactory
    {
        IEventHandler GetHandler();
    }
}
