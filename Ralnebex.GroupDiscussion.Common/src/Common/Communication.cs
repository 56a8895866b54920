using GalaSoft.MvvmLight.Ioc;
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using System.Linq;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 通讯初始化：UDP发现教师端，MQTT连接，并注册到容器
    /// </summary>
    public static partial class Communication
    {
        /// <summary>
        /// UDP广播端口（教师端发送，小组端监听）
        /// </summary>
        public static int UdpPort { get; set; } = 6669;

        /// <summary>
        /// 小组端：注册IMqttService和IClient，IClient发现的第一个教师端即连接其MQTT服务
        /// （监听由小组端MainViewModel订阅连接事件后以IClient.StartGroup启动）
        /// </summary>
        public static void InitGroup()
        {
            var mqttClient = new MqttClientService();
            var client = new GroupClient(mqttClient);
            // MqttDistributedEventBus (registered by RalnebexGroupDiscussion.Initialize) runs on
            // this IMqttService.
            SimpleIoc.Default.Register<IMqttService>(() => mqttClient);
            SimpleIoc.Default.Register<IClient>(() => client);
            // The first teacher heard is joined; another one can be chosen through IClient.
            client.TeacherDiscovered += teachers =>
            {
                if (client.TeacherIp == null)
                {
                    client.ConnectTeacher(teachers.First().Ip);
                }
            };
        }
    }
}
