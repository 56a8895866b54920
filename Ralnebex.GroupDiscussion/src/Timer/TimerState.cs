/*
 * Timer states; Timeout shares Stop's value, so the two compare equal and a single sent value
 * serves both.
 */
namespace Ralnebex.GroupDiscussion.Timer
{
    public enum TimerState
    {
        Opened,   // 打开
        Started,
        Running,
        Suspended, //悬置
        Stopped, // 关闭闹铃
        Closed,
        Reset,
        Start,
        Stop, // 倒计时到零
        Timeout = Stop // 倒计时结束：教师端以Stop发送，小组端按Timeout判断
    }
}
