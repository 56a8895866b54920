namespace Cynebex.Mqtt
{
    using MQTTnet;
    using MQTTnet.Protocol;
    using MQTTnet.Server;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Process-wide local broker; clients must present the configured username and password.
    /// </summary>
    public class MqttServer : IMqttServer
    {
        private MQTTnet.Server.IMqttServer server;

        public static IMqttServer Instance { get; private set; }
        static MqttServer()
        {
            Instance = new MqttServer();
        }

        protected MqttConfiguration MqttConfiguration { get; private set; }

        public event Action<string> ClientConnected;

        private MqttServer()
        {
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
                .WithDefaultEndpointPort(this.MqttConfiguration.Port)
                .WithConnectionValidator(c =>
                {
                    string username = this.MqttConfiguration.Username;
                    string password = this.MqttConfiguration.Password;
                    // Exact, case-sensitive match of both username and password.
                    if (c.Username != username || c.Password != password)
                    {
                        c.ReasonCode = MqttConnectReasonCode.BadUserNameOrPassword;
                        return;
                    }
                    c.ReasonCode = MqttConnectReasonCode.Success;
                })
                .WithSubscriptionInterceptor(c =>
                {
                    // Every authenticated client may subscribe and publish to any topic.
                    c.AcceptSubscription = true;
                })
                .WithApplicationMessageInterceptor(c =>
                {
                    c.AcceptPublish = true;
                });

            // 1、创建MqttServer对象实例
            var mqttServer = new MqttFactory().CreateMqttServer();
            // Server正式启动之前，在这里添加相关事件的处理
            mqttServer.ClientConnectedHandler = new MqttServerClientConnectedHandlerDelegate(HandleMqttServerClientConnected);
            mqttServer.ClientDisconnectedHandler = new MqttServerClientDisconnectedHandlerDelegate(HandleMqttServerClientDisconnected);
            mqttServer.ClientSubscribedTopicHandler = new MqttServerClientSubscribedTopicHandlerDelegate(HandleMqttServerClientSubscribedTopic);
            mqttServer.ClientUnsubscribedTopicHandler = new MqttServerClientUnsubscribedTopicHandlerDelegate(HandleMqttServerClientUnsubscribedTopic);
            mqttServer.ApplicationMessageReceivedHandler = new MQTTnet.Client.Receiving.MqttApplicationMessageReceivedHandlerDelegate(HandleMqttApplicationMessageReceived);
            server = mqttServer;
            // 启动MQTT-Server服务端
            while (true)
            {
                try
                {
                    await mqttServer.StartAsync(optionsBuilder.Build());
                    Log.Info($"MqttServer is running: {this.MqttConfiguration.Port}");
                    // The port actually bound is saved so clients loading the file find the
                    // broker.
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
            // Publishing before the broker has started is silently dropped.
            if (server?.IsStarted != true)
            {
                return;
            }
            await this.server.PublishAsync(new MqttApplicationMessage()
            {
                Topic = topic,
                Payload = payload,
            });
        }

        private void HandleMqttServerClientConnected(MqttServerClientConnectedEventArgs e)
        {
            Log.Info("ClientConnected: ClientId=" + e.ClientId);
            if (this.ClientConnected != null)
            {
                // Handler runs on the thread pool and its exceptions are swallowed.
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
        }

        private void HandleMqttServerClientDisconnected(MqttServerClientDisconnectedEventArgs e)
        {
            Log.Info("ClientDisconnected: ClientId=" + e.ClientId);
        }

        private void HandleMqttServerClientSubscribedTopic(MqttServerClientSubscribedTopicEventArgs e)
        {
            Log.Info("ClientSubscribedTopic: ClientId=" + e.ClientId + ", Topic=" + e.TopicFilter.Topic);
        }

        private void HandleMqttServerClientUnsubscribedTopic(MqttServerClientUnsubscribedTopicEventArgs e)
        {
            Log.Info("ClientUnsubscribedTopic: ClientId=" + e.ClientId + ", Topic=" + e.TopicFilter);
        }

        private void HandleMqttApplicationMessageReceived(MqttApplicationMessageReceivedEventArgs e)
        {
        }
    }
}
