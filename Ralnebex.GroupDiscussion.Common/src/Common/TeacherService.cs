/*
 * Announces this teacher over UDP: StartTeacher replaces any running UdpServer with one bound to
 * the chosen local address and carrying the MQTT broker's port. It also relays that server's
 * socket errors through SocketErrorEvent. UpdateUdpIP retargets the running server, and Stop
 * disposes it and clears the field.
 */
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using Ralnebex.GroupDiscussion.Model;
using System;
using System.Net;
using System.Net.Sockets;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// 教师端：UDP定时广播教师端IP和MQTT服务端口
    /// </summary>
    internal class TeacherService : IService
    {
        private readonly MqttService mqttService;

        private UdpServer udpServer;

        public event Action<SocketError> SocketErrorEvent;

        public TeacherService(MqttService mqttService)
        {
            this.mqttService = mqttService;
        }

        /// <summary>
        /// The port announced is the one the broker started on.
        /// </summary>
        public void StartTeacher(string localIp)
        {
            // Stopping first disposes any earlier server, so a second StartTeacher replaces it
            // rather than leaving two servers running.
            Stop();
            udpServer = new UdpServer(ClientTypeEnum.RALNEBEX_TEACHER, ToAddress(localIp), Communication.UdpPort, mqport: mqttService.MqttConfiguration.Port);
            // Errors are re-raised to whoever is subscribed to SocketErrorEvent at the moment they
            // occur.
            udpServer.SocketErrorEventHandler += error => SocketErrorEvent?.Invoke(error);
        }

        public void UpdateUdpIP(string localIp)
        {
            // Before StartTeacher or after Stop the field is null and this call does nothing.
            udpServer?.UpdateUdpIP(ToAddress(localIp));
        }

        public void Stop()
        {
            udpServer?.Dispose();
            udpServer = null;
        }

        /// <summary>
        /// No local IP (empty) gives IPAddress.Broadcast, which UdpServer sends from any interface.
        /// </summary>
        private static IPAddress ToAddress(string localIp)
        {
            return IPAddress.TryParse(localIp, out IPAddress ip) ? ip : IPAddress.Broadcast;
        }
    }
}
