using System.Net.Sockets;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// 服务委托
    /// </summary>
    public class ServiceDelegate
    {
        /// <summary>
        /// 收到教师端广播
        /// </summary>
        public delegate void BroadcastEventDelegate(UdpObject udpObject);

        /// <summary>
        /// 套接字错误
        /// </summary>
        public delegate void SocketErrorDelegate(SocketError socketError);
    }
}
