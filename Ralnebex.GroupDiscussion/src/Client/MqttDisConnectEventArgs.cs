/*
 * Event data naming an MQTT client by ID and IP, set once by the constructor. The connect event
 * args derive from it.
 */
using System;

namespace Ralnebex.GroupDiscussion.Client
{
    /// <summary>
    /// mqtt客户端断开连接事件
    /// </summary>
    public class MqttDisConnectEventArgs : EventArgs
    {
        /// <summary>
        /// 客户端ID
        /// </summary>
        public string ClientId { get; private set; }

        /// <summary>
        /// Ip
        /// </summary>
        public string Ip { get; private set; }

        public MqttDisConnectEventArgs(string clientId, string ip)
        {
            ClientId = clientId;
            Ip = ip;
        }
    }
}
