namespace Ralnebex.Data.Model
{
    /// <summary>
    /// EvInkShow/EvAir消息信息
    /// </summary>
    public static class TwoThreeMessages
    {
        /// <summary>
        /// 心跳通知
        /// </summary>
        public const string Heartbeat = "HEARTBEAT";

        /// <summary>
        /// 最小化
        /// </summary>
        public const string Minimize = "MINIMIZE";

        /// <summary>
        /// 最大化
        /// </summary>
        public const string Maximize = "MAXIMIZE ";

        /// <summary>
        /// 窗体激活
        /// </summary>
        public const string Activate = "ACTIVATE";
    }
}
