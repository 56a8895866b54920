using System;

namespace Ralnebex.GroupDiscussion.Timer
{
    /// <summary>
    /// 小组讨论显示计时器
    /// </summary>
    public class ShowTimerEto:EventData
    {
        /// <summary>
        /// 计时器时间间隔
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// 是否是倒计时
        /// </summary>

        public bool IsCountdown { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public TimerState State { get; set; }

        /// <summary>
        /// 计时器已计时时间
        /// </summary>
        public TimeSpan Time { get; set; }
    }
}
