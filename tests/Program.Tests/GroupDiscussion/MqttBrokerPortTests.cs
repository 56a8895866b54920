/*
 * Holds a port busy with a TcpListener and points MqttService at it. Starting must move the broker
 * to a higher port, write that port as the only line of MqttConfigs.ini, and accept connections
 * there.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Ralnebex.GroupDiscussion.Common.Mqtt;
using Xunit;

namespace Program.Tests.GroupDiscussion
{
    [Collection("GroupDiscussion")]
    public class MqttBrokerPortTests
    {
        [Fact]
        public async Task BusyPortMovesBrokerToNextPortAndSavesIt()
        {
            // Runs the sandbox's static setup, so the config file checked below is the temp copy.
            _ = AppDataSandbox.MqttConfigPath;
            // Port 0 lets the system pick a free port, which the listener then keeps busy for the
            // whole test.
            var blocker = new TcpListener(IPAddress.Any, 0);
            blocker.Start();
            int busyPort = ((IPEndPoint)blocker.LocalEndpoint).Port;

            var service = new MqttService();
            service.MqttConfiguration.Port = busyPort;
            try
            {
                await service.StartMqttServer();

                int port = service.MqttConfiguration.Port;
                Assert.True(port > busyPort);
                // The file holds just Port=N; for example, Port=50112 if the broker moved there.
                Assert.Equal(new[] { $"Port={port}" }, File.ReadAllLines(AppDataSandbox.MqttConfigPath));
                using (var probe = new TcpClient())
                {
                    await probe.ConnectAsync(IPAddress.Loopback, port);
                }
            }
            finally
            {
                await service.StopMqttServer();
                blocker.Stop();
            }
        }
    }
}
