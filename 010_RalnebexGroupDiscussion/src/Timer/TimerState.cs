namespace Ralnebex.GroupDiscussion.Timer
{
    public enum TimerState
    {
        /// <summary>
        /// Values have no explicit numbers, so reordering them changes their integer values.
        /// </summary>
        Opened,   // 打开
        Started,
        Running,
        Suspended, //悬置
        Stopped, // 关闭闹铃
        Closed,
        Reset
    }
}
