/*
 * An end-to-end test: it starts a real MqttService broker on a free loopback port, connects an
 * MqttClientService to it and wraps each in an MqttDistributedEventBus, then checks that typed
 * events cross in both directions. Each event type travels on a topic named by its full type name,
 * and the teacher's Subscribed event reports those topics as the group subscribes. The test waits
 * for those reports before publishing, because a message sent before its topic has a subscriber
 * would not reach any handler.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using MQTTnet;
using Ralnebex.GroupDiscussion;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using Ralnebex.GroupDiscussion.Group;
using Ralnebex.GroupDiscussion.Timer;
using Xunit;

namespace Program.Tests.GroupDiscussion
{
    [Collection("GroupDiscussion")]
    public class MqttEventBusTests
    {
        /// <summary>
        /// Queues every event it receives and completes First with the first one, so a test can
        /// await arrival and then check how many arrived in all.
        /// </summary>
        internal class Handler<T> : IDistributedEventHandler<T> where T : class
        {
            public readonly ConcurrentQueue<T> Events = new ConcurrentQueue<T>();
            /// <summary>
            /// RunContinuationsAsynchronously keeps the awaiting test code from running inline on
            /// the thread that delivers the message.
            /// </summary>
            public readonly TaskCompletionSource<T> First = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

            public Task HandleEventAsync(T eventData)
            {
                Events.Enqueue(eventData);
                First.TrySetResult(eventData);
                return Task.CompletedTask;
            }
        }

        internal static int FreeTcpPort()
        {
            // Binding to port 0 lets the operating system choose a free port, which is read back
            // and released so the broker can listen on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public async Task TypedEventsTravelBetweenTeacherAndGroup()
        {
            // The value is discarded; AppDataSandbox.MqttConfigPath is read only so that it has
            // been touched before MqttService is created.
            _ = AppDataSandbox.MqttConfigPath;
            var timeout = TimeSpan.FromSeconds(5);

            var teacher = new MqttService();
            // The port is set before StartMqttServer, so the broker listens on it and the client
            // below connects to the same number.
            teacher.MqttConfiguration.Port = FreeTcpPort();
            var teacherBus = new MqttDistributedEventBus(teacher);
            var groupEtos = new Handler<GroupEto>();
            teacherBus.Subscribe(groupEtos);

            var group = new MqttClientService();
            var groupBus = new MqttDistributedEventBus(group);
            var ipEtos = new Handler<IPEto>();
            var timerEtos = new Handler<ShowTimerEto>();
            groupBus.Subscribe(ipEtos);
            groupBus.Subscribe(timerEtos);

            var subscribed = new ConcurrentDictionary<string, bool>();
            var bothSubscribed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            teacher.Subscribed += topic =>
            {
                subscribed[topic] = true;
                // Both timer and IP topics must be reported, in either order, before anything is
                // published; a concurrent dictionary keeps the check correct if the reports arrive
                // on different threads.
                if (subscribed.ContainsKey(typeof(IPEto).FullName) && subscribed.ContainsKey(typeof(ShowTimerEto).FullName))
                    bothSubscribed.TrySetResult(true);
            };

            await teacher.StartMqttServer();
            try
            {
                group.InitMqttClient("group-1", "127.0.0.1", teacher.MqttConfiguration.Port, "admin", "admin");
                var result = await group.StartMqttClient();
                Assert.Equal(MqttClientConnectResultCode.Success, result.ResultCode);
                // Every wait carries the 5-second limit, so a broker that never reports a
                // subscription fails the test rather than hanging it.
                await bothSubscribed.Task.WaitAsync(timeout);

                // The teacher has no handler for UpdateGroupEto: it is dropped, and only the GroupEto sent after it arrives.
                await groupBus.PublishAsync(new UpdateGroupEto { GroupName = "dropped" });
                await groupBus.PublishAsync(new GroupEto { GroupName = "Group 1", IP = "10.0.0.5" });
                await teacherBus.PublishAsync(new IPEto { IP = "10.0.0.5", ClientId = "group-1" });
                await teacherBus.PublishAsync(new ShowTimerEto { State = TimerState.Timeout, Time = TimeSpan.FromSeconds(65), IsCountdown = true });

                var groupEto = await groupEtos.First.Task.WaitAsync(timeout);
                Assert.Equal(typeof(GroupEto), groupEto.GetType());
                Assert.Equal("Group 1", groupEto.GroupName);
                // Single also shows that the UpdateGroupEto published first was never handed to
                // the GroupEto handler.
                Assert.Single(groupEtos.Events);

                var ipEto = await ipEtos.First.Task.WaitAsync(timeout);
                Assert.Equal("10.0.0.5", ipEto.IP);
                Assert.Equal("group-1", ipEto.ClientId);

                var timerEto = await timerEtos.First.Task.WaitAsync(timeout);
                Assert.Equal(TimerState.Timeout, timerEto.State);
                // The enum value and the 65-second TimeSpan both come through serialization
                // unchanged.
                Assert.Equal(TimeSpan.FromSeconds(65), timerEto.Time);

                // After its last handler leaves, a type's topic is subscribed again for the next handler.
                var resubscribed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                teacher.Subscribed += topic =>
                {
                    if (topic == typeof(ShowTimerEto).FullName)
                        resubscribed.TrySetResult(true);
                };
                // The publish below waits on resubscribed first, since until the new subscription
                // is reported the topic may have no subscriber on the broker.
                groupBus.Unsubscribe(timerEtos);
                var laterTimerEtos = new Handler<ShowTimerEto>();
                groupBus.Subscribe(laterTimerEtos);
                await resubscribed.Task.WaitAsync(timeout);
                await teacherBus.PublishAsync(new ShowTimerEto { State = TimerState.Started });
                Assert.Equal(TimerState.Started, (await laterTimerEtos.First.Task.WaitAsync(timeout)).State);
            }
            finally
            {
                // The client is stopped before the broker, and doing it in finally shuts both down
                // even when an assertion fails.
                await group.StopMqttClient();
                await teacher.StopMqttServer();
            }
        }
    }
}
