/*
 * Lists the two modes the board can be in: annotation or blackboard.
 */
namespace Ralnebex.GroupDiscussion.Blackboard.Models
{
    internal enum BoardMode
    {
        Annotation,
        Blackboard
    }
}
