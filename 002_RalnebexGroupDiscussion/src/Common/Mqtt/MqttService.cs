using MQTTnet;
using MQTTnet.Server;
using Ralnebex.GroupDiscussion.Client;
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion.Common.Mqtt
{
    public class MqttService : IMqttService
    {
        private static readonly string serverId = Guid.NewGuid().ToString("N");

        private IMqttServer server;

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

        public event Action<string> Subscribed;

        internal MqttConfiguration MqttConfiguration { get; private set; }
        public MqttService()
        {
            try
            {
                MqttConfiguration = new MqttConfiguration();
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
                .WithClientId(serverId)//服务端也映射为客户端
                .WithDefaultEndpointPort(MqttConfiguration.Port) // 这是连接服务端的端口
                .WithConnectionValidator((c) =>
                {//用户名授权
                    string username = MqttConfiguration.Username;
                    string password = MqttConfiguration.Password;
                    if (c.Username != username || c.Password != password)
                    {
                        c.ReasonCode = MQTTnet.Protocol.MqttConnectReasonCode.BadUserNameOrPassword;
                    }
                    else
                    {
                        c.ReasonCode = MQTTnet.Protocol.MqttConnectReasonCode.Success;
                    }
                    //此方法客户端连接的时候自动调用（在HandlerMqttServerClientConnected之前）
                })
                .WithSubscriptionInterceptor(c =>
                {
                    //此方法在客户端订阅的时候自动调用
                    c.AcceptSubscription = true;
                })
                .WithApplicationMessageInterceptor(c =>
                {
                    //在客户端发送消息的时候自动调用
                    c.AcceptPublish = true;
                });
                IMqttServer mqttServer = new MqttFactory().CreateMqttServer();
                
                mqttServer.ClientSubscribedTopicHandler = new MqttServerClientSubscribedTopicHandlerDelegate(HandleMqttServerClientSubscribedTopic);
                mqttServer.ApplicationMessageReceivedHandler = new MQTTnet.Client.Receiving.MqttApplicationMessageReceivedHandlerDelegate(HandleMqttApplicationMessageReceived);
                mqttServer.ClientDisconnectedHandler = new MqttServerClientDisconnectedHandlerDelegate(HandlerMqttServerClientDisconnected);
                mqttServer.ClientConnectedHandler = new MqttServerClientConnectedHandlerDelegate(HandlerMqttServerClientConnected);
                
                server = mqttServer;
                while (true)
                {
                    try
                    {
                        //启动服务
                        await mqttServer.StartAsync(optionsBuilder.Build());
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
                server.ClientSubscribedTopicHandler = null;
                server.ApplicationMessageReceivedHandler = null;
                server.ClientDisconnectedHandler = null;
                server.ClientConnectedHandler = null;

                await server.StopAsync();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #region 服务端事件处理
        //订阅消息被订阅处理
        private void HandleMqttServerClientSubscribedTopic(MqttServerClientSubscribedTopicEventArgs e)
        {
            try
            {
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
                if (server?.IsStarted != true)
                {
                    return;
                }
                var message = new MQTTnet.MqttApplicationMessage
                {
                    Topic = topic,
                    Payload = System.Text.Encoding.UTF8.GetBytes(payload)
                };
                await server.PublishAsync(message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //客户端消息接收处理
        private void HandleMqttApplicationMessageReceived(MQTTnet.MqttApplicationMessageReceivedEventArgs e)
        {
            try
            {
                Console.WriteLine($"客户端[{e.ClientId}]>> 主题：{e.ApplicationMessage.Topic} 负荷：{System.Text.Encoding.UTF8.GetString(e.ApplicationMessage.Payload)} {string.Format("Qos：{0} ", e.ApplicationMessage.QualityOfServiceLevel)}{string.Format("保留：{0}", e.ApplicationMessage.Retain)}");
                if (e.ClientId != serverId)
                {
                    MessageReceived?.Invoke(new MqttMessageEventArgs(e.ClientId, e.ApplicationMessage.Topic, e.ApplicationMessage.Payload));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void HandlerMqttServerClientConnected(MqttServerClientConnectedEventArgs e)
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

        private void HandlerMqttServerClientDisconnected(MqttServerClientDisconnectedEventArgs e)
        {
            try
            {
                ClientDisConnect?.Invoke(new MqttDisConnectEventArgs(e.ClientId, e.Endpoint.Split(':')[0]));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion 服务端事件处理

        #region IMqttService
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
                    Payload = payload,
                    Retain = retain
                };
                var result = await server.PublishAsync(message);
                
                Logger.Debug("PublishAsync:" + topic + ": " + result.ReasonCode);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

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
