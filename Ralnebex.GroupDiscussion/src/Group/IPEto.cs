namespace Ralnebex.GroupDiscussion.Group
{
    /// <summary>
    /// IP事件数据
    /// </summary>
    public class IPEto : EventData
    {
        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }
    }
}
