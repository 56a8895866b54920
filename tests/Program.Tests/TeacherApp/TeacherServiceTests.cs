/*
 * The constructor starts the teacher side through RalnebexGroupDiscussion.Initialize and
 * Communication.InitTeacher, and Dispose tears it down. Each test therefore gets a fresh broker,
 * UDP service and bus on loopback. The broker port is fixed by writing MqttConfigs.ini first.
 * HearTeacher plays the group's listener. The tests check that an announced teacher can be joined
 * with a plain MqttClientService, and that a bad start IP is reported and recovered from by
 * UpdateUdpIP.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using MQTTnet;
using Program.Tests.GroupDiscussion;
using Ralnebex.GroupDiscussion;
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using Ralnebex.GroupDiscussion.Group;
using Ralnebex.GroupDiscussion.Model;
using Xunit;

namespace Program.Tests.TeacherApp
{
    /// <summary>
    /// The teacher's start as App runs it (RalnebexGroupDiscussion.Initialize, then
    /// Communication.InitTeacher), over loopback. The view models sit behind the activation check
    /// and WPF, so the tests stop at the service and the bus they use.
    /// </summary>
    [Collection("GroupDiscussion")]
    public class TeacherServiceTests : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(8);

        public TeacherServiceTests()
        {
            // Written before InitTeacher, in the Port=N form the broker itself saves, so the
            // broker starts on a port found free.
            Directory.CreateDirectory(Path.GetDirectoryName(AppDataSandbox.MqttConfigPath));
            File.WriteAllText(AppDataSandbox.MqttConfigPath, "Port=" + MqttEventBusTests.FreeTcpPort());
            Communication.UdpPort = UdpDiscoveryTests.FreeUdpPort();
            UdpServer.BroadcastAddress = IPAddress.Loopback;
            // Removes registrations left by another test, so Initialize and InitTeacher can
            // register their own.
            Unregister();
            RalnebexGroupDiscussion.Initialize();
            Communication.InitTeacher();
        }

        public void Dispose()
        {
            // Stops the service, then the broker, then clears the registrations and shared
            // statics, so the next test's constructor starts from the same state.
            ServiceLocator.Current.GetInstance<IService>().Stop();
            ((MqttService)ServiceLocator.Current.GetInstance<IMqttService>()).StopMqttServer().Wait();
            Unregister();
            UdpServer.BroadcastAddress = IPAddress.Broadcast;
            Communication.UdpPort = 6669;
        }

        private static void Unregister()
        {
            SimpleIoc.Default.Unregister<IDistributedEventBus>();
            SimpleIoc.Default.Unregister<IMqttService>();
            SimpleIoc.Default.Unregister<IService>();
        }

        /// <summary>
        /// Listens as a group does and returns the first teacher announcement.
        /// </summary>
        private static async Task<UdpObject> HearTeacher()
        {
            var heard = new TaskCompletionSource<UdpObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Binds the shared UDP port as a group would, and is disposed once the first
            // announcement arrives.
            using (var listener = new UdpServer(ClientTypeEnum.RALNEBEX_GROUP, port: Communication.UdpPort))
            {
                listener.BroadcastEventHandler += o => heard.TrySetResult(o);
                return await heard.Task.WaitAsync(Timeout);
            }
        }

        [Fact]
        public async Task GroupFindsTeacherConnectsAndIsHeard()
        {
            var mqttService = ServiceLocator.Current.GetInstance<IMqttService>();
            var connected = new TaskCompletionSource<MqttConnectEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            mqttService.ClientConnect += e =>
            {
                connected.TrySetResult(e);
                return Task.CompletedTask;
            };
            var handler = new MqttEventBusTests.Handler<GroupEto>();
            ServiceLocator.Current.GetInstance<IDistributedEventBus>().Subscribe(handler);

            // Started before StartTeacher, so the group-side listener exists before the teacher
            // begins announcing.
            var announcement = HearTeacher();
            ServiceLocator.Current.GetInstance<IService>().StartTeacher("127.0.0.1");
            UdpObject teacher = await announcement;
            Assert.Equal("127.0.0.1", teacher.IP);
            // The announcement carries the broker's port, which the group uses next to connect.
            Assert.Equal(((MqttService)mqttService).MqttConfiguration.Port, teacher.Port);

            var group = new MqttClientService();
            try
            {
                group.InitMqttClient("group-7", teacher.IP, teacher.Port, "admin", "admin");
                var result = await group.StartMqttClient();
                Assert.Equal(MqttClientConnectResultCode.Success, result.ResultCode);

                var connect = await connected.Task.WaitAsync(Timeout);
                Assert.Equal("group-7", connect.ClientId);
                // The broker reports the client id and the source IP of the connection.
                Assert.Equal("127.0.0.1", connect.Ip);

                // A bus over the group's client publishes as the group app would; the teacher's
                // bus hands the event to the subscribed handler.
                await new MqttDistributedEventBus(group).PublishAsync(new GroupEto { GroupName = "第7组", IP = "127.0.0.1", ClientId = "group-7" });
                var groupEto = await handler.First.Task.WaitAsync(Timeout);
                Assert.Equal("第7组", groupEto.GroupName);
                Assert.Equal("group-7", groupEto.ClientId);
            }
            finally
            {
                await group.StopMqttClient();
            }
        }

        /// <summary>
        /// An IP that is not this machine's cannot be sent from: the error is reported, and after
        /// UpdateUdpIP the teacher is heard again.
        /// </summary>
        [Fact]
        public async Task SocketErrorIsReportedAndNewIpIsAnnounced()
        {
            var service = ServiceLocator.Current.GetInstance<IService>();
            var error = new TaskCompletionSource<SocketError>(TaskCreationOptions.RunContinuationsAsynchronously);
            service.SocketErrorEvent += e => error.TrySetResult(e);

            service.StartTeacher("192.0.2.1");
            // StartTeacher returns normally; the failed send arrives through SocketErrorEvent as
            // AddressNotAvailable.
            Assert.Equal(SocketError.AddressNotAvailable, await error.Task.WaitAsync(Timeout));

            // Listening starts after the error, and the IP asserted below shows the announcement
            // came from the updated address.
            var announcement = HearTeacher();
            service.UpdateUdpIP("127.0.0.1");
            Assert.Equal("127.0.0.1", (await announcement).IP);
        }
    }
}
