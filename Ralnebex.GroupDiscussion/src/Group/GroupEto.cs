namespace Ralnebex.GroupDiscussion.Group
{
    /// <summary>
    /// Event payload that carries a group name and the IP it belongs to; ReGroupEto and
    /// UpdateGroupEto reuse it without adding fields.
    /// </summary>
    public class GroupEto : EventData
    {
        /// <summary>
        /// 分组名称
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        public string IP { get; set; }

    }
}
