/*
 * Teacher-side server contract: start on a local IP, change the UDP broadcast IP, stop, and report
 * socket errors.
 */
using System;
using System.Net.Sockets;

namespace Ralnebex.GroupDiscussion.Client
{
    /// <summary>
    /// 服务端接口
    /// </summary>
    public interface IService
    {
        event Action<SocketError> SocketErrorEvent;

        /// <summary>
        /// 更新UDP广播Ip
        /// </summary>
        /// <param name="localIp"></param>
        void UpdateUdpIP(string localIp);

        void StartTeacher(string localIp);

        void Stop();
    }
}
