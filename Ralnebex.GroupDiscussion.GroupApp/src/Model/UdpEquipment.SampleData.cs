using Ralnebex.GroupDiscussion.Client;

namespace Ralnebex.GroupDiscussion.Model
{
    /// <summary>
    /// 自定义教具
    /// </summary>
    public class UdpEquipment : Equipment
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get; set; }
    }
}
