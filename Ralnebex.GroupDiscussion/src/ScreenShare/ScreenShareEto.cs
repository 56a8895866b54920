namespace Ralnebex.GroupDiscussion.ScreenShare
{
    /// <summary>
    /// 申请屏幕共享事件数据
    /// </summary>
    public class ScreenShareEto : EventData
    {
        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }
    }
}
