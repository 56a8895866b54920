using System;

namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// 启动黑板事件
    /// </summary>
    public class StartBlackboardEto
    {
        /// <summary>
        /// 主进程句柄
        /// </summary>
        public IntPtr? Handle { get; set; }

        /// <summary>
        /// 窗口右距离
        /// </summary>
        public int? Right { get; set; }
    }
}
