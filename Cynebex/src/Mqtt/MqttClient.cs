/*
 * A single shared MQTT client for this process, connecting to a broker on the local machine with
 * the port from MqttConfiguration. It keeps the requested topics in a list and subscribes them
 * again after every connect. On disconnect it disconnects, waits one second and calls StartAsync
 * again, which builds a new underlying client. Incoming messages are copied into
 * MqttMessageEventArgs and passed to MessageReceived. Connected and Disconnected are raised on a
 * pool thread after the subscribe or reconnect work.
 */
namespace Cynebex.Mqtt
{
    using MQTTnet;
    using System;
    using System.Buffers;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public class MqttClient : IMqttClient
    {
        /// <summary>
        /// The broker is MqttServer, run by a program of the suite on this machine.
        /// </summary>
        private const string BrokerHost = "127.0.0.1";

        private readonly string clientId;

        /// <summary>
        /// Created by the static constructor, so the client id is built from whatever application
        /// type was parsed at that moment.
        /// </summary>
        public static IMqttClient Instance { get; private set; }

        static MqttClient()
        {
            Instance = new MqttClient();
        }

        protected MqttConfiguration MqttConfiguration { get; private set; }
        private MQTTnet.IMqttClient mqttClient;
        public event Action Connected;
        public event Action Disconnected;
        public event Func<MqttMessageEventArgs, Task> MessageReceived;

        /// <summary>
        /// Topics requested so far, without duplicates, which are replayed on every connect.
        /// </summary>
        private readonly List<string> topicFilters = new List<string>();

        private MqttClient()
        {
            // Client id joins the application type and process id, e.g. "RalnebexBoard1234", so
            // programs stay distinct.
            this.clientId = $"{CynebexOptions.ApplicationType}{System.Diagnostics.Process.GetCurrentProcess().Id}";
            this.MqttConfiguration = new MqttConfiguration();
        }

        /// <summary>
        /// Connects to the broker on the port it saved; a failed connect is logged, and the
        /// disconnect handler tries again.
        /// </summary>
        public async Task StartAsync()
        {
            // The port is reread from the file on every start, so a port the broker moved to is
            // picked up on reconnect. Credentials stay at their defaults because Load reads only
            // the port.
            this.MqttConfiguration.Load();
            // A clean session means the broker forgets subscriptions between connects, which is
            // why the connected handler subscribes again. The keep-alive period is 5 seconds.
            var options = new MqttClientOptionsBuilder()
                .WithClientId(this.clientId)
                .WithProtocolVersion(MQTTnet.Formatter.MqttProtocolVersion.V311)
                .WithTcpServer(BrokerHost, this.MqttConfiguration.Port)
                .WithCredentials(this.MqttConfiguration.Username, this.MqttConfiguration.Password)
                .WithCleanSession()
                .WithKeepAlivePeriod(TimeSpan.FromSeconds(5))
                .Build();
            var client = new MqttClientFactory().CreateMqttClient();
            client.ConnectedAsync += HandleMqttClientConnected;
            client.DisconnectedAsync += HandleMqttClientDisconnected;
            client.ApplicationMessageReceivedAsync += HandleMqttApplicationMessageReceived;
            // The field is replaced before connecting, so publishing and subscribing use the new
            // client from then on.
            this.mqttClient = client;
            try
            {
                var result = await client.ConnectAsync(options, CancellationToken.None);
                Log.Info($"MqttClient connect {BrokerHost}:{this.MqttConfiguration.Port} {result.ResultCode}");
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"MqttClient connect {BrokerHost}:{this.MqttConfiguration.Port}");
            }
        }

        public async Task PublishAsync(string topic, byte[] payload, bool retain = false)
        {
            if (string.IsNullOrEmpty(topic))
            {
                return;
            }
            if (payload == null)
            {
                return;
            }
            // Messages are dropped without notice while not connected; nothing is queued.
            if (!(this.mqttClient?.IsConnected ?? false))
            {
                return;
            }
            await this.mqttClient.PublishAsync(new MqttApplicationMessage()
            {
                Topic = topic,
                Payload = new ReadOnlySequence<byte>(payload),
                Retain = retain,
            });
        }

        public async Task SubscribeAsync(string topic)
        {
            Log.Debug("Subscribe " + topic + "..");
            if (string.IsNullOrWhiteSpace(topic))
            {
                return;
            }
            // A topic is stored even while disconnected, so it gets subscribed on the next
            // connect; a repeated topic does nothing.
            if (!topicFilters.Contains(topic))
            {
                this.topicFilters.Add(topic);
                if (this.mqttClient?.IsConnected ?? false)
                {
                    await this.mqttClient.SubscribeAsync(topic);
                }
            }
        }

        private async Task HandleMqttClientConnected(MqttClientConnectedEventArgs e)
        {
            // 订阅主题，等待任务结束
            try
            {
                foreach (var topicFilter in this.topicFilters)
                {
                    if (!string.IsNullOrWhiteSpace(topicFilter))
                    {
                        Log.Debug("Subscribe " + topicFilter);
                        await this.mqttClient.SubscribeAsync(topicFilter);
                    }
                }
            }
            catch (System.Exception exp)
            {
                // Subscribe errors go to the console, not the log, and Connected is still raised
                // afterwards.
                System.Console.WriteLine(exp);
            }
            if (this.Connected != null)
            {
                // Connected runs on a pool thread, and awaiting it holds this handler until the
                // subscribers return.
                await Task.Run(() =>
                {
                    this.Connected();
                });
            }
        }

        private async Task HandleMqttClientDisconnected(MqttClientDisconnectedEventArgs e)
        {
            // 重新连接MQTT客户端
            try
            {
                await this.mqttClient.DisconnectAsync();
                // The one-second pause spaces out reconnect attempts while the broker is
                // unreachable.
                await Task.Delay(TimeSpan.FromSeconds(1.0));
                await this.StartAsync();
            }
            catch (Exception ee)
            {
                System.Console.WriteLine(ee.Message);
            }
            if (this.Disconnected != null)
            {
                await Task.Run(() =>
                {
                    this.Disconnected();
                });
            }
        }

        private async Task HandleMqttApplicationMessageReceived(MQTTnet.MqttApplicationMessageReceivedEventArgs e)
        {
            // The payload is copied into a new array, so the event args do not depend on MQTTnet's
            // buffer.
            await this.MessageReceived.Invoke(new MqttMessageEventArgs(
                e.ClientId,
                e.ApplicationMessage.Topic,
                e.ApplicationMessage.Payload.ToArray()));
        }
    }
}
