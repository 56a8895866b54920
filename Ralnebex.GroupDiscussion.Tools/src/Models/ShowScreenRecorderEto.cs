/*
 * Empty marker event; publishing it asks the handler to open the screen recorder.
 */
namespace Ralnebex.GroupDiscussion.Models;

public class ShowScreenRecorderEto
{
}
