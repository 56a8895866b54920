/*
 * Event data with no fields beyond EventData, signalling a group dismissal.
 */
namespace Ralnebex.GroupDiscussion.Contracts.Group
{
    public class DismissGroupEto : EventData
    {

    }
}
