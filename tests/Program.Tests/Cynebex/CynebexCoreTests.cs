using System;
using System.IO;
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
            // Initialize is private and static, so the arguments are handed in by reflection.
            var initialize = typeof(CynebexOptions).GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Static);

            // Option names match in any case, and a value is cut only at its first '=', so the
            // token keeps "a=b".
            initialize.Invoke(null, new object[] { new[] { "--t=board", "--TOKEN=a=b", "--login" } });
            Assert.Equal(ApplicationType.RalnebexBoard, CynebexOptions.ApplicationType);
            Assert.Equal("a=b", CynebexOptions.Token);
            Assert.True(CynebexOptions.Login);

            // Values are case-sensitive: "Board" is not recognised, and the canonical argument
            // stays lowercase.
            initialize.Invoke(null, new object[] { new[] { "--t=Board" } });
            Assert.Equal(ApplicationType.Unknown, CynebexOptions.ApplicationType);
            Assert.Equal("--t=board", CynebexOptions.GetApplicationArgument(ApplicationType.RalnebexBoard));
        }

        [Fact]
        public async Task EventTravelsThroughTheLocalBroker()
        {
            // Read only for the static setup it starts before app data is touched.
            _ = CynebexAppData.Root;
            // The broker's configuration is private; a free port keeps this run clear of any
            // broker already listening.
            var broker = typeof(MqttServer).GetProperty("MqttConfiguration", BindingFlags.NonPublic | BindingFlags.Instance);
            ((MqttConfiguration)broker.GetValue(MqttServer.Instance)).Port = GroupDiscussion.MqttEventBusTests.FreeTcpPort();
            await MqttServer.Instance.StartAsync();
            var bus = new MqttDistributedEventBus();
            await bus.Initialize();

            // Published before anyone subscribes: the broker keeps it and hands it to the handler.
            await bus.PublishAsync(new PingEto { Text = "hello", Retain = true });
            var handler = new PingHandler();
            bus.Subscribe(handler);

            // Bounded so a lost message fails the test instead of hanging it.
            var received = await handler.Received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("hello", received.Text);
        }

        [Fact]
        public void EnumDescriptionFallsBackToTheName()
        {
            // A member with a description gives that text; Ppt has none, so its name comes back.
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
                // TrySetResult, because a second delivery of the retained message must not throw.
                Received.TrySetResult(eventData);
                return Task.CompletedTask;
            }
        }
    }

    /// <summary>
    /// Log replaces NLog's one configuration: it runs in the collection of the shared library's
    /// logger test, and puts the earlier configuration back.
    /// </summary>
    [Collection("GroupDiscussion")]
    public class CynebexLogTests
    {
        [Fact]
        public void InfoGoesToTheInfoFileAndErrorsToBothFiles()
        {
            _ = CynebexAppData.Root;
            var previous = NLog.LogManager.Configuration;
            try
            {
                Log.Initialize(useGlobalExceptionHandler: false);
                // A fresh marker per run, so lines left in the same files by earlier runs cannot
                // satisfy the checks.
                string marker = Guid.NewGuid().ToString("N");
                Log.Debug("debug-" + marker);
                Log.Info("info-" + marker);
                Log.Error("error-" + marker);

                // LogDir is private; read by reflection to find the files.
                string dir = (string)typeof(Log).GetField("LogDir", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                string info = File.ReadAllText(Path.Combine(dir, "all_info.log"));
                string error = File.ReadAllText(Path.Combine(dir, "all_error.log"));
                // Debug is below the level written; info goes only to the info file, errors to
                // both files.
                Assert.DoesNotContain("debug-" + marker, info);
                Assert.Contains("info-" + marker, info);
                Assert.Contains("error-" + marker, info);
                Assert.DoesNotContain("info-" + marker, error);
                Assert.Contains("error-" + marker, error);
            }
            finally
            {
                NLog.LogManager.Configuration = previous;
            }
        }
    }
}
