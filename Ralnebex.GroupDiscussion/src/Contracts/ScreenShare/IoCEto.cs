namespace Ralnebex.GroupDiscussion.Contracts.ScreenShare
{
    /// <summary>
    /// 键盘数据
    /// </summary>
    public class IoCEto : EventData
    {
        /// <summary>
        /// 键盘数据
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// 键盘状态
        /// 按下键盘：0
        /// 松开键盘：其他值
        /// </summary>
        public string State { get; set; }
    }
}
