/*
 * The three states a timer control can be in: started, paused or stopped.
 */
namespace Ralnebex.GroupDiscussion.Controls
{
    public enum RalnebexTimeState
    {
        Start,
        Pause,
        Stop
    }
}
