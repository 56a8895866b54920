namespace Ralnebex.GroupDiscussion.ScreenShare
{
    /// <summary>
    /// 重新请求屏幕共享事件数据
    /// </summary>
    public class ReScreenShareEto:EventData
    {
        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }
    }
}
