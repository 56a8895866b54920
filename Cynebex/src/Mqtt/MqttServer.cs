/*
 * Runs the local MQTT broker as a single shared instance. StartAsync binds the default endpoint,
 * starting at the configured port and moving up one port at a time whenever the start fails with a
 * socket error. It then saves the port that worked so that clients can find it. Connections are
 * accepted only with the configured user name and password. Connects, disconnects and topic
 * changes are logged, and the server can inject its own messages to subscribers.
 */
namespace Cynebex.Mqtt
{
    using MQTTnet;
    using MQTTnet.Protocol;
    using MQTTnet.Server;
    using System;
    using System.Buffers;
    using System.Threading.Tasks;

    public class MqttServer : IMqttServer
    {
        private MQTTnet.Server.MqttServer server;

        public static IMqttServer Instance { get; private set; }
        static MqttServer()
        {
            Instance = new MqttServer();
        }

        protected MqttConfiguration MqttConfiguration { get; private set; }

        public event Action<string> ClientConnected;

        private MqttServer()
        {
            // Load is not called here, so the search starts at 2000 and connections are checked
            // against the default credentials.
            this.MqttConfiguration = new MqttConfiguration();
        }

        /// <summary>
        /// subscriber - IMqttClient
        ///     mqttClient.SubscribeAsync("myTopic");
        /// publisher - IMqttServer
        ///     mqttServer.PublishAsync(msg);
        /// </summary>
        public async Task StartAsync()
        {
            // 1、创建MQTT服务端配置选项
            var optionsBuilder = new MqttServerOptionsBuilder()
                .WithDefaultEndpoint()
                .WithDefaultEndpointPort(this.MqttConfiguration.Port);

            // 1、创建MqttServer对象实例 (Build() hands out the builder's own options, so a port
            // changed on the builder below is the one the next start binds)
            var mqttServer = new MqttServerFactory().CreateMqttServer(optionsBuilder.Build());
            // Both values are compared as plain text; any difference sets BadUserNameOrPassword,
            // and the client is refused.
            mqttServer.ValidatingConnectionAsync += c =>
            {
                string username = this.MqttConfiguration.Username;
                string password = this.MqttConfiguration.Password;
                if (c.UserName != username || c.Password != password)
                {
                    c.ReasonCode = MqttConnectReasonCode.BadUserNameOrPassword;
                    return Task.CompletedTask;
                }
                c.ReasonCode = MqttConnectReasonCode.Success;
                return Task.CompletedTask;
            };
            // Every authenticated client may subscribe and publish to any topic (the broker's
            // default, so no interceptor is needed).
            // Server正式启动之前，在这里添加相关事件的处理
            mqttServer.ClientConnectedAsync += HandleMqttServerClientConnected;
            mqttServer.ClientDisconnectedAsync += HandleMqttServerClientDisconnected;
            mqttServer.ClientSubscribedTopicAsync += HandleMqttServerClientSubscribedTopic;
            mqttServer.ClientUnsubscribedTopicAsync += HandleMqttServerClientUnsubscribedTopic;
            mqttServer.InterceptingPublishAsync += HandleMqttApplicationMessageReceived;
            server = mqttServer;
            // 启动MQTT-Server服务端
            while (true)
            {
                try
                {
                    // E.g. if port 2000 is taken, a SocketException stops the server, the port
                    // becomes 2001 and the loop tries again. The loop ends only on success, and
                    // any other exception leaves StartAsync.
                    await mqttServer.StartAsync();
                    Log.Info($"MqttServer is running: {this.MqttConfiguration.Port}");
                    // Saved only after a successful start, so the file names the port that was in
                    // use when the server started.
                    this.MqttConfiguration.Save();
                    break;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    await mqttServer.StopAsync();
                    this.MqttConfiguration.Port += 1;
                    optionsBuilder.WithDefaultEndpointPort(this.MqttConfiguration.Port);
                    continue;
                }
            }
        }

        public async Task PublishAsync(string topic, byte[] payload)
        {
            if (string.IsNullOrEmpty(topic))
            {
                return;
            }
            if (payload == null)
            {
                return;
            }
            // Nothing is sent until the broker has started.
            if (server?.IsStarted != true)
            {
                return;
            }
            // Injected messages carry no retain flag, unlike client publishes.
            await this.server.InjectApplicationMessage(new InjectedMqttApplicationMessage(new MqttApplicationMessage()
            {
                Topic = topic,
                Payload = new ReadOnlySequence<byte>(payload),
            }));
        }

        private Task HandleMqttServerClientConnected(ClientConnectedEventArgs e)
        {
            Log.Info("ClientConnected: ClientId=" + e.ClientId);
            if (this.ClientConnected != null)
            {
                // ClientConnected runs on a pool thread without being awaited, and its exceptions
                // are swallowed, so a slow or failing subscriber does not hold up the connect.
                Task.Run(() =>
                {
                    try
                    {
                        this.ClientConnected(e.ClientId);
                    }
                    catch
                    {
                    }
                });
            }
            return Task.CompletedTask;
        }

        private Task HandleMqttServerClientDisconnected(ClientDisconnectedEventArgs e)
        {
            Log.Info("ClientDisconnected: ClientId=" + e.ClientId);
            return Task.CompletedTask;
        }

        private Task HandleMqttServerClientSubscribedTopic(ClientSubscribedTopicEventArgs e)
        {
            Log.Info("ClientSubscribedTopic: ClientId=" + e.ClientId + ", Topic=" + e.TopicFilter.Topic);
            return Task.CompletedTask;
        }

        private Task HandleMqttServerClientUnsubscribedTopic(ClientUnsubscribedTopicEventArgs e)
        {
            Log.Info("ClientUnsubscribedTopic: ClientId=" + e.ClientId + ", Topic=" + e.TopicFilter);
            return Task.CompletedTask;
        }

        private Task HandleMqttApplicationMessageReceived(InterceptingPublishEventArgs e)
        {
            // Returning without changing e lets every publish through unchanged.
            return Task.CompletedTask;
        }
    }
}
