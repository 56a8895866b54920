/*
 * Runs the group app against a teacher built in the test: a real MQTT broker on a free port with
 * an event bus over it, plus a UdpServer announcing that broker on loopback. StartAsync waits for
 * three signals in order before any test publishes: the broker's connect event, the group's
 * subscription to DismissGroupEto, and the view model's IsConnected. Stop tears down the group's
 * IClient, then the teacher, and resets the static UDP settings that both sides read.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Program.Tests.GroupDiscussion;
using Ralnebex.GroupDiscussion;
using Ralnebex.GroupDiscussion.Client;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using Ralnebex.GroupDiscussion.Contracts.Group;
using Ralnebex.GroupDiscussion.Contracts.ScreenShare;
using Ralnebex.GroupDiscussion.Group;
using Ralnebex.GroupDiscussion.Model;
using Ralnebex.GroupDiscussion.ViewModels;
using Xunit;

namespace Program.Tests.GroupApp
{
    /// <summary>
    /// The group app's side over loopback: a teacher (broker plus UDP announcer) and the group as
    /// App starts it (RalnebexGroupDiscussion.Initialize, Communication.InitGroup, the Locator's Main).
    /// </summary>
    [Collection("GroupDiscussion")]
    public class GroupSideTests
    {
        /// <summary>
        /// One bound shared by every wait, so a lost message fails the test instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Plays the teacher app: it records what the group sends and exposes the broker's connect,
        /// disconnect and subscribe events as tasks.
        /// </summary>
        private class Teacher : IDistributedEventHandler<GroupEto>, IDistributedEventHandler<UpdateGroupEto>, IDisposable
        {
            public readonly MqttService Broker = new MqttService();
            public MqttDistributedEventBus Bus;
            public UdpServer Udp;
            public MqttConnectEventArgs Group;
            /// <summary>
            /// RunContinuationsAsynchronously keeps awaiting test code off the broker's event
            /// thread. The TrySetResult calls let repeated events pass without throwing.
            /// </summary>
            public readonly TaskCompletionSource<MqttConnectEventArgs> Connected = new TaskCompletionSource<MqttConnectEventArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
            public readonly TaskCompletionSource<string> Disconnected = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            public readonly TaskCompletionSource<bool> GroupSubscribed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            /// <summary>
            /// Both handlers feed this one queue, so a test sees answers and updates in arrival
            /// order and tells them apart by exact type.
            /// </summary>
            public readonly BlockingCollection<GroupEto> Received = new BlockingCollection<GroupEto>();

            public Task HandleEventAsync(GroupEto eventData)
            {
                Received.Add(eventData);
                return Task.CompletedTask;
            }

            /// <summary>
            /// Reuses the GroupEto handler. The queued object keeps its UpdateGroupEto type, which
            /// the rename test checks with GetType.
            /// </summary>
            public Task HandleEventAsync(UpdateGroupEto eventData) => HandleEventAsync((GroupEto)eventData);

            public void Dispose()
            {
                Udp?.Dispose();
                Broker.StopMqttServer().Wait();
            }
        }

        /// <summary>
        /// Starts the teacher, then the group as App does, and waits until the group has joined the
        /// broker and subscribed to the teacher's messages.
        /// </summary>
        private static async Task<(Teacher teacher, MainViewModel group)> StartAsync()
        {
            // Touching the sandbox path runs its static setup, so the broker config and app data
            // paths sit in a temp folder before anything here reads them.
            _ = AppDataSandbox.MqttConfigPath;
            // Initialize registers services in the shared SimpleIoc container; resetting first
            // clears the ones a previous test left.
            SimpleIoc.Default.Reset();
            var teacher = new Teacher();
            teacher.Broker.MqttConfiguration.Port = MqttEventBusTests.FreeTcpPort();
            teacher.Bus = new MqttDistributedEventBus(teacher.Broker);
            teacher.Bus.Subscribe<GroupEto>(teacher);
            teacher.Bus.Subscribe<UpdateGroupEto>(teacher);
            teacher.Broker.ClientConnect += e => { teacher.Connected.TrySetResult(e); return Task.CompletedTask; };
            teacher.Broker.ClientDisConnect += e => teacher.Disconnected.TrySetResult(e.ClientId);
            teacher.Broker.Subscribed += topic =>
            {
                // Topics are named by the event type's full name. The group's subscription to
                // DismissGroupEto is the signal taken that it now listens to the teacher.
                if (topic == typeof(DismissGroupEto).FullName) teacher.GroupSubscribed.TrySetResult(true);
            };
            await teacher.Broker.StartMqttServer();

            // Announcing to loopback on a free port keeps the test on this machine and away from
            // other runs.
            UdpServer.BroadcastAddress = IPAddress.Loopback;
            Communication.UdpPort = UdpDiscoveryTests.FreeUdpPort();
            teacher.Udp = new UdpServer(ClientTypeEnum.RALNEBEX_TEACHER, IPAddress.Loopback, Communication.UdpPort, timeout: 100, mqport: teacher.Broker.MqttConfiguration.Port);

            RalnebexGroupDiscussion.Initialize();
            Communication.InitGroup();
            // The window starts while the teacher keeps announcing: the group must not join before
            // its view model can take the connection.
            await Task.Delay(300);
            var group = new ViewModelLocator().Main;

            // The connect event carries the group's client id and the IP the broker sees; the
            // tests use these as expected values.
            teacher.Group = await teacher.Connected.Task.WaitAsync(Timeout);
            await teacher.GroupSubscribed.Task.WaitAsync(Timeout);
            Assert.True(SpinWait.SpinUntil(() => group.IsConnected, Timeout));
            return (teacher, group);
        }

        private static void Stop(Teacher teacher)
        {
            // The group's client comes from the same container that Initialize filled.
            SimpleIoc.Default.GetInstance<IClient>().Stop();
            teacher.Dispose();
            // Sets the shared statics back to IPAddress.Broadcast and 6669, so later tests do not
            // inherit the loopback settings.
            UdpServer.BroadcastAddress = IPAddress.Broadcast;
            Communication.UdpPort = 6669;
        }

        [Fact]
        public async Task GroupFindsTeacherAnswersIPEtoAndPlaysRadio()
        {
            var (teacher, group) = await StartAsync();
            try
            {
                // Only the group named by ClientId answers, with the IP the teacher sees.
                await teacher.Bus.PublishAsync(new IPEto { IP = "10.9.9.9", ClientId = "another-group" });
                await teacher.Bus.PublishAsync(new IPEto { IP = teacher.Group.Ip, ClientId = teacher.Group.ClientId });
                Assert.True(teacher.Received.TryTake(out var answer, Timeout));
                Assert.Equal(typeof(GroupEto), answer.GetType());
                Assert.Equal(group.GroupName, answer.GroupName);
                Assert.Equal(teacher.Group.Ip, answer.IP);
                Assert.Equal(teacher.Group.ClientId, answer.ClientId);
                Assert.False(teacher.Received.TryTake(out _, 300));

                const string address = "rtsp://127.0.0.1:51888/stream0";
                await teacher.Bus.PublishAsync(new RadioEto { Address = address, ClientId = teacher.Group.ClientId });
                Assert.True(SpinWait.SpinUntil(() => group.RadioAddress == address, Timeout));
                // An empty ClientId still reaches this group, and the empty address clears
                // RadioAddress.
                await teacher.Bus.PublishAsync(new RadioEto { Address = "", ClientId = "" });
                Assert.True(SpinWait.SpinUntil(() => group.RadioAddress == "", Timeout));
            }
            finally
            {
                Stop(teacher);
            }
        }

        [Fact]
        public async Task RenamingTheGroupUpdatesTheTeacher()
        {
            var (teacher, group) = await StartAsync();
            try
            {
                await teacher.Bus.PublishAsync(new IPEto { IP = teacher.Group.Ip, ClientId = teacher.Group.ClientId });
                // Takes the GroupEto answer off the queue so the next item is the rename.
                Assert.True(teacher.Received.TryTake(out _, Timeout));

                // Setting the property alone publishes an UpdateGroupEto with the new name and the
                // same IP.
                group.GroupName = "第三组";
                Assert.True(teacher.Received.TryTake(out var update, Timeout));
                Assert.Equal(typeof(UpdateGroupEto), update.GetType());
                Assert.Equal("第三组", update.GroupName);
                Assert.Equal(teacher.Group.Ip, update.IP);
            }
            finally
            {
                Stop(teacher);
            }
        }

        [Fact]
        public async Task DismissedGroupLeavesTheTeacher()
        {
            var (teacher, group) = await StartAsync();
            try
            {
                await teacher.Bus.PublishAsync(new DismissGroupEto());
                Assert.Equal(teacher.Group.ClientId, await teacher.Disconnected.Task.WaitAsync(Timeout));
                // Asserted without waiting: once the broker reports the disconnect, the view model
                // already shows it.
                Assert.False(group.IsConnected);
            }
            finally
            {
                Stop(teacher);
            }
        }
    }
}
