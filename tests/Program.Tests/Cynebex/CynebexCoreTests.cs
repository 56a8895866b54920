using System;
using System.Reflection;
using System.Threading.Tasks;
using Cynebex;
using Cynebex.Data.Model;
using Cynebex.EventBus;
using Cynebex.EventBus.Distributed;
using Cynebex.Mqtt;
using Cynebex.Utils;
using Xunit;

namespace Program.Tests.Cynebex
{
    public class CynebexCoreTests
    {
        [Fact]
        public void OptionsReadTypeTokenAndFlags()
        {
            var initialize = typeof(CynebexOptions).GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Static);

            initialize.Invoke(null, new object[] { new[] { "--t=board", "--TOKEN=a=b", "--login" } });
            Assert.Equal(ApplicationType.RalnebexBoard, CynebexOptions.ApplicationType);
            Assert.Equal("a=b", CynebexOptions.Token);
            Assert.True(CynebexOptions.Login);

            initialize.Invoke(null, new object[] { new[] { "--t=Board" } });
            Assert.Equal(ApplicationType.Unknown, CynebexOptions.ApplicationType);
            Assert.Equal("--t=board", CynebexOptions.GetApplicationArgument(ApplicationType.RalnebexBoard));
        }

        [Fact]
        public async Task EventTravelsThroughTheLocalBroker()
        {
            _ = CynebexAppData.Root;
            await MqttServer.Instance.StartAsync();
            var bus = new MqttDistributedEventBus();
            await bus.Initialize();
            var handler = new PingHandler();
            bus.Subscribe(handler);

            await bus.PublishAsync(new PingEto { Text = "hello", Retain = true });

            var received = await handler.Received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("hello", received.Text);
        }

        [Fact]
        public void EnumDescriptionFallsBackToTheName()
        {
            Assert.Equal("文件夹", FileItemCategory.FolderType.GetDescription());
            Assert.Equal("Ppt", FileItemCategory.Ppt.GetDescription());
        }

        [EventName("Program.Tests.Cynebex.Ping")]
        public class PingEto : EtoBase
        {
            public string Text { get; set; }
        }

        private class PingHandler : Ralnebex.GroupDiscussion.IDistributedEventHandler<PingEto>
        {
            public TaskCompletionSource<PingEto> Received { get; } = new TaskCompletionSource<PingEto>();

            public Task HandleEventAsync(PingEto eventData)
            {
                Received.TrySetResult(eventData);
                return Task.CompletedTask;
            }
        }
    }
}
