using GalaSoft.MvvmLight.Ioc;
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    public static partial class Communication
    {
        /// <summary>
        /// 教师端：启动MQTT服务，注册IMqttService和IService（UDP广播由IService.StartTeacher启动）
        /// </summary>
        public static void InitTeacher()
        {
            var mqttService = new MqttService();
            // The broker is running, on its final port, before StartTeacher announces that port.
            Task.Run(mqttService.StartMqttServer).Wait();
            // MqttDistributedEventBus (registered by RalnebexGroupDiscussion.Initialize) runs on
            // this IMqttService.
            SimpleIoc.Default.Register<IMqttService>(() => mqttService);
            SimpleIoc.Default.Register<IService>(() => new TeacherService(mqttService));
        }
    }
}
