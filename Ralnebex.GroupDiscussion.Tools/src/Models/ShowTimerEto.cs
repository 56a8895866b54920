/*
 * Empty marker event; it triggers the timer handler's message box.
 */
namespace Ralnebex.GroupDiscussion.Models;

public class ShowTimerEto
{
   
}
