namespace Ralnebex.GroupDiscussion.Contracts.ScreenShare
{
    /// <summary>
    /// 切换屏幕地址管理事件
    /// </summary>
    public class RadioEto:EventData
    {
        /// <summary>
        /// 屏幕地址
        /// </summary>
        public string Address { get; set; }
    }
}
