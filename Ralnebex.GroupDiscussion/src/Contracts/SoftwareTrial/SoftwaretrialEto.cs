/*
 * Empty event payload whose type alone identifies the event.
 */
namespace Ralnebex.GroupDiscussion.Contracts.SoftwareTrial
{
    public class SoftwaretrialEto
    {
    }
}
