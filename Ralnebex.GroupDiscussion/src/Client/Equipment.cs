namespace Ralnebex.GroupDiscussion.Client
{
    /// <summary>
    /// 设备
    /// </summary>
    public class Equipment
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// IP
        /// </summary>
        public string Ip { get; set; }
    }
}
