/*
 * Checks discovery over loopback: a group-side UdpServer gets hand-made malformed datagrams, then
 * a teacher-side UdpServer's announcement, and must report only the announcement. Packet builds
 * datagrams in the layout the test assumes: a two-byte value 1, a four-byte length, then a UTF-8
 * body, with numbers in the machine's byte order.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.Model;
using Xunit;

namespace Program.Tests.GroupDiscussion
{
    [Collection("GroupDiscussion")]
    public class UdpDiscoveryTests
    {
        /// <summary>
        /// Packet("not json", 8) gives 2 + 4 + 8 = 14 bytes. A length that differs from the body's
        /// gives a mismatched header.
        /// </summary>
        private static byte[] Packet(string data, int length)
        {
            byte[] body = Encoding.UTF8.GetBytes(data);
            return BitConverter.GetBytes((ushort)1).Concat(BitConverter.GetBytes(length)).Concat(body).ToArray();
        }

        /// <summary>
        /// Binding port 0 makes the system assign a free port; the socket closes on return so the
        /// caller can bind it.
        /// </summary>
        internal static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
        }

        [Fact]
        public async Task GroupFindsTeacherAndIgnoresBadPackets()
        {
            int port = FreeUdpPort();
            var found = new TaskCompletionSource<UdpObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            UdpServer.BroadcastAddress = IPAddress.Loopback;
            var group = new UdpServer(ClientTypeEnum.RALNEBEX_GROUP, port: port);
            UdpServer teacher = null;
            try
            {
                group.BroadcastEventHandler += o => found.TrySetResult(o);
                // Waits until the group is bound; datagrams sent before that would be lost, and
                // the bad packets never tested.
                Assert.True(SpinWait.SpinUntil(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners().Any(ep => ep.Port == port), 2000));

                using (var sender = new UdpClient())
                {
                    var target = new IPEndPoint(IPAddress.Loopback, port);
                    // In order: too short for the value, too short for the length, a length of 99
                    // over a shorter body, and a matching length over text that is not JSON.
                    foreach (var bad in new[] { new byte[] { 1 }, new byte[] { 1, 0, 9 }, Packet("{\"IP\":\"x\",\"Port\":1}", 99), Packet("not json", 8) })
                    {
                        sender.Send(bad, bad.Length, target);
                    }
                }

                teacher = new UdpServer(ClientTypeEnum.RALNEBEX_TEACHER, IPAddress.Loopback, port, timeout: 100, mqport: 2345);

                // found keeps only the first result, so a bad packet reported as a teacher would
                // fail the IP and port checks.
                var teacherInfo = await found.Task.WaitAsync(TimeSpan.FromSeconds(5));
                Assert.Equal("127.0.0.1", teacherInfo.IP);
                Assert.Equal(2345, teacherInfo.Port);
            }
            finally
            {
                teacher?.Dispose();
                group.Dispose();
                // The broadcast address is static; setting it back keeps other tests from
                // announcing on loopback.
                UdpServer.BroadcastAddress = IPAddress.Broadcast;
            }
        }
    }
}
