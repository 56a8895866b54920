/*
 * Runs the group side of finding and joining a teacher. StartGroup listens for UDP broadcasts,
 * each broadcast records a teacher's IP and port and raises TeacherDiscovered with every teacher
 * known so far, and ConnectTeacher restarts the one shared MQTT client against a chosen teacher on
 * a background task. The teachers map and TeacherIp share one lock, so discovery, connecting and
 * Stop may run on different threads. ConnectTeacher only accepts IPs already heard by the UDP
 * listener, so StartGroup must come first.
 */
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using Ralnebex.GroupDiscussion.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// 小组端：UDP发现教师端，MQTT客户端连接教师端
    /// </summary>
    internal class GroupClient : IClient
    {
        private readonly MqttClientService mqttClient;

        /// <summary>
        /// 客户端Id，重连时不变
        /// </summary>
        private readonly string clientId = Guid.NewGuid().ToString("N");

        /// <summary>
        /// 已发现的教师端：IP -> MQ服务端口
        /// </summary>
        private readonly Dictionary<string, int> teachers = new Dictionary<string, int>();

        private UdpServer udpServer;

        public event Action<IEnumerable<Equipment>> TeacherDiscovered;

        /// <summary>
        /// 当前连接（或正在连接）的教师端IP，未连接为null
        /// </summary>
        public string TeacherIp { get; private set; }

        public GroupClient(MqttClientService mqttClient)
        {
            this.mqttClient = mqttClient;
        }

        public void StartGroup(string localIp)
        {
            IPAddress.TryParse(localIp, out IPAddress ip);
            udpServer = new UdpServer(ClientTypeEnum.RALNEBEX_GROUP, ip, Communication.UdpPort);
            udpServer.BroadcastEventHandler += UdpServer_BroadcastEventHandler;
        }

        private void UdpServer_BroadcastEventHandler(UdpObject udpObject)
        {
            List<Equipment> list;
            lock (teachers)
            {
                // A repeat broadcast from the same IP overwrites its port instead of adding an
                // entry, so the list holds one Equipment per teacher IP, with the IP used as both
                // name and address.
                teachers[udpObject.IP] = udpObject.Port;
                list = teachers.Select(t => new Equipment { Name = t.Key, Ip = t.Key }).ToList();
            }
            // The event is raised after the lock is released, on a list built inside it, so
            // handlers never run under the lock and later broadcasts do not change the list they
            // were given.
            TeacherDiscovered?.Invoke(list);
        }

        public void ConnectTeacher(string teacherIp)
        {
            int port;
            lock (teachers)
            {
                // Asking for the current teacher again, or for an IP never discovered, does
                // nothing; because TeacherIp is set under the lock, a repeat call for the same IP
                // returns here even while the first connection is still starting.
                if (teacherIp == TeacherIp || !teachers.TryGetValue(teacherIp, out port))
                {
                    return;
                }
                TeacherIp = teacherIp;
            }
            var configuration = new MqttConfiguration();
            Task.Run(async () =>
            {
                try
                {
                    // The previous connection is stopped before the client is set up again, so
                    // switching teachers reuses one client and the same clientId.
                    await mqttClient.StopMqttClient();
                    Logger.Info($"连接教师端 {teacherIp}:{port}");
                    mqttClient.InitMqttClient(clientId, teacherIp, port, configuration.Username, configuration.Password);
                    await mqttClient.StartMqttClient();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            });
        }

        public void Stop()
        {
            udpServer?.Dispose();
            udpServer = null;
            lock (teachers)
            {
                TeacherIp = null;
            }
            // The stop task is not awaited, so Stop returns before the MQTT client has finished
            // disconnecting.
            _ = mqttClient.StopMqttClient();
        }
    }
}
