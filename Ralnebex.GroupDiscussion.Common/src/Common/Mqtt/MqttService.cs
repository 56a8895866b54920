/*
 * Hosts an embedded MQTT broker that checks logins against MqttConfiguration, publishes messages
 * as the server itself and turns client activity into events. The constructor loads the stored
 * configuration. StartMqttServer then builds the broker, moves to the next port until the endpoint
 * opens, and saves the port that worked. Messages published here are injected with serverId as the
 * sender, and the intercept handler skips that id, so only messages from real clients reach
 * MessageReceived. Subscribe and unsubscribe calls do nothing, because the broker itself tracks
 * client subscriptions.
 */
using MQTTnet;
using MQTTnet.Server;
using Ralnebex.GroupDiscussion.Client;
using System;
using System.Buffers;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion.Common.Mqtt
{
    public class MqttService : IMqttService
    {
        /// <summary>
        /// One value per process, 32 hex digits without hyphens, shared by all instances and used
        /// to mark the broker's own publications.
        /// </summary>
        private static readonly string serverId = Guid.NewGuid().ToString("N");

        private MqttServer server;

        /// <summary>
        /// 接收到的消息
        /// </summary>
        public event Func<MqttMessageEventArgs, Task> MessageReceived;

        /// <summary>
        /// 客户端断开
        /// </summary>
        public event Func<MqttDisConnectEventArgs, bool> ClientDisConnect;

        public event Func<MqttConnectEventArgs, Task> ClientConnect;

        public static string ServerId
        {
            get
            {
                return serverId;
            }
        }

        /// <summary>
        /// Raised with the topic of the filter each time a connected client subscribes.
        /// </summary>
        public event Action<string> Subscribed;

        internal MqttConfiguration MqttConfiguration { get; private set; }
        public MqttService()
        {
            try
            {
                MqttConfiguration = new MqttConfiguration();
                // If loading throws, the error is logged and the defaults from MqttConfiguration's
                // initializers stay in place.
                MqttConfiguration.Load();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async Task StartMqttServer()
        {
            try
            {
                //获取MQTT服务配置
                MqttServerOptionsBuilder optionsBuilder = new MqttServerOptionsBuilder()
                .WithDefaultEndpoint() // 启用默认的TCP服务
                .WithDefaultEndpointPort(MqttConfiguration.Port); // 这是连接服务端的端口
                // Build()返回构建器自身的选项对象，下面修改端口后服务重启即使用新端口
                MqttServer mqttServer = new MqttServerFactory().CreateMqttServer(optionsBuilder.Build());
                // A connection is accepted only when both username and password equal the
                // configured values; any other pair gets BadUserNameOrPassword.
                mqttServer.ValidatingConnectionAsync += (c) =>
                {//用户名授权
                    string username = MqttConfiguration.Username;
                    string password = MqttConfiguration.Password;
                    if (c.UserName != username || c.Password != password)
                    {
                        c.ReasonCode = MQTTnet.Protocol.MqttConnectReasonCode.BadUserNameOrPassword;
                    }
                    else
                    {
                        c.ReasonCode = MQTTnet.Protocol.MqttConnectReasonCode.Success;
                    }
                    //此方法客户端连接的时候自动调用（在HandlerMqttServerClientConnected之前）
                    return Task.CompletedTask;
                };

                mqttServer.ClientSubscribedTopicAsync += HandleMqttServerClientSubscribedTopic;
                mqttServer.InterceptingPublishAsync += HandleMqttApplicationMessageReceived;
                mqttServer.ClientDisconnectedAsync += HandlerMqttServerClientDisconnected;
                mqttServer.ClientConnectedAsync += HandlerMqttServerClientConnected;

                // Stored before starting so that Publish and PublishAsync can use it once
                // IsStarted becomes true.
                server = mqttServer;
                // If port 2000 is taken, StartAsync throws SocketException, the broker is stopped,
                // the port becomes 2001 and the loop tries again, moving upward until a start
                // succeeds. Any other exception leaves the loop and is logged by the outer catch.
                while (true)
                {
                    try
                    {
                        //启动服务
                        await mqttServer.StartAsync();
                        // Saving only after a successful start records the port that actually
                        // bound, so the next run tries that port first.
                        MqttConfiguration.Save();
                        break;
                    }
                    catch (SocketException)
                    {
                        await mqttServer.StopAsync();
                        MqttConfiguration.Port += 1;
                        optionsBuilder.WithDefaultEndpointPort(MqttConfiguration.Port);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async Task StopMqttServer()
        {
            try
            {
                // Handlers are detached before stopping, so disconnects that happen during
                // shutdown are not reported.
                server.ClientSubscribedTopicAsync -= HandleMqttServerClientSubscribedTopic;
                server.InterceptingPublishAsync -= HandleMqttApplicationMessageReceived;
                server.ClientDisconnectedAsync -= HandlerMqttServerClientDisconnected;
                server.ClientConnectedAsync -= HandlerMqttServerClientConnected;

                await server.StopAsync();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #region 服务端事件处理
        //订阅消息被订阅处理
        private async Task HandleMqttServerClientSubscribedTopic(ClientSubscribedTopicEventArgs e)
        {
            try
            {
                // Only the topic text of the filter is passed on; its QoS and other options are
                // not.
                Subscribed?.Invoke(e.TopicFilter.Topic);
                Logger.Info("客户端订阅消息:" + e.TopicFilter.Topic);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async void Publish(string topic, string payload)
        {
            try
            {
                if (string.IsNullOrEmpty(topic))
                {
                    return;
                }
                if (string.IsNullOrEmpty(payload))
                {
                    return;
                }
                // Nothing is sent unless the broker is running, and an empty topic or payload is
                // ignored as well.
                if (server?.IsStarted != true)
                {
                    return;
                }
                var message = new MQTTnet.MqttApplicationMessage
                {
                    Topic = topic,
                    Payload = new ReadOnlySequence<byte>(System.Text.Encoding.UTF8.GetBytes(payload))
                };
                // Injection delivers the message to subscribed clients as if a client with id
                // serverId had sent it, which lets the intercept handler recognise and skip it.
                await server.InjectApplicationMessage(new InjectedMqttApplicationMessage(message) { SenderClientId = serverId });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //客户端消息接收处理
        private async Task HandleMqttApplicationMessageReceived(InterceptingPublishEventArgs e)
        {
            try
            {
                Console.WriteLine($"客户端[{e.ClientId}]>> 主题：{e.ApplicationMessage.Topic} 负荷：{e.ApplicationMessage.ConvertPayloadToString()} {string.Format("Qos：{0} ", e.ApplicationMessage.QualityOfServiceLevel)}{string.Format("保留：{0}", e.ApplicationMessage.Retain)}");
                // Messages that the broker publishes itself carry serverId and are skipped here,
                // so MessageReceived sees only client traffic.
                if (e.ClientId != serverId)
                {
                    MessageReceived?.Invoke(new MqttMessageEventArgs(e.ClientId, e.ApplicationMessage.Topic, e.ApplicationMessage.Payload.ToArray()));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async Task HandlerMqttServerClientConnected(ClientConnectedEventArgs e)
        {
            try
            {
                ClientConnect?.Invoke(new MqttConnectEventArgs(e.ClientId, e.Endpoint.Split(':')[0]));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async Task HandlerMqttServerClientDisconnected(ClientDisconnectedEventArgs e)
        {
            try
            {
                // Uses the same address cut as on connect; the bool the handler returns is ignored
                // here.
                ClientDisConnect?.Invoke(new MqttDisConnectEventArgs(e.ClientId, e.Endpoint.Split(':')[0]));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion 服务端事件处理

        #region IMqttService
        /// <summary>
        /// Differs from Publish by taking raw bytes and a retain flag and by logging each send at
        /// debug level; an empty topic or a stopped broker drops the message.
        /// </summary>
        public async Task PublishAsync(string topic, byte[] payload, bool retain)
        {
            try
            {
                if (string.IsNullOrEmpty(topic))
                {
                    return;
                }

                if (server?.IsStarted != true)
                {
                    return;
                }

                var message = new MQTTnet.MqttApplicationMessage
                {
                    Topic = topic,
                    Payload = new ReadOnlySequence<byte>(payload),
                    Retain = retain
                };
                await server.InjectApplicationMessage(new InjectedMqttApplicationMessage(message) { SenderClientId = serverId });

                Logger.Debug("PublishAsync:" + topic);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns at once, since the broker already handles client subscriptions and there is
        /// nothing to record.
        /// </summary>
        public async Task SubscribeAsync(string topic)
        {
            //订阅动作在客户端连接的时候就已经自动完成
            await Task.Delay(0);
        }

        public async Task UnsubscribeAsync(string topic)
        {
            //取消订阅不做处理
            await Task.Delay(0);
        }
        #endregion IMqttService
    }
}
