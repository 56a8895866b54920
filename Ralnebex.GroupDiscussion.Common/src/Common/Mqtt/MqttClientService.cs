/*
 * Wraps an MQTT client that connects to a broker, publishes text or byte payloads, keeps a list of
 * subscribed topics and passes incoming messages and connection changes on to its own events.
 * InitMqttClient must run first, because StartMqttClient reads the stored address and credentials
 * each time it builds a new client. Topics is the shared state: SubscribeAsync adds to it and the
 * connected handler subscribes every entry again, so subscriptions survive a reconnect. When the
 * link drops, the ClientDisConnect handler decides between rebuilding the connection through
 * StartMqttClient and tearing it down through StopMqttClient.
 */
using MQTTnet;
using Ralnebex.GroupDiscussion.Client;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion.Common.Mqtt
{
    public class MqttClientService : IMqttService
    {
        /// <summary>
        /// Replaced by a new instance on every StartMqttClient call and set to null by
        /// StopMqttClient, so the publish and subscribe paths check it before use.
        /// </summary>
        private MQTTnet.IMqttClient client;
        private string clientId;
        private string remoteip;
        private int remoteport;
        private string user;
        private string pwd;

        /// <summary>
        /// 列表
        /// </summary>
        private List<string> Topics = new List<string>();

        private readonly object lockobj = new object();

        public event Func<MqttMessageEventArgs, Task> MessageReceived;

        /// <summary>
        /// Handlers return true to ask for a reconnect and false to shut the client down; see
        /// HandleMqttClientDisconnected.
        /// </summary>
        public event Func<MqttDisConnectEventArgs, bool> ClientDisConnect;

        public event Func<MqttConnectEventArgs, Task> ClientConnect;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="remoteip"></param>
        /// <param name="remoteport"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        public void InitMqttClient(string clientId, string remoteip, int remoteport, string user, string pwd)
        {
            // Only stores the values; nothing connects until StartMqttClient is called.
            this.clientId = clientId;
            this.remoteip = remoteip;
            this.remoteport = remoteport;
            this.user = user;
            this.pwd = pwd;
        }

        /// <summary>
        /// 连接
        /// </summary>
        /// <returns></returns>
        public async Task<MqttClientConnectResult> StartMqttClient()
        {
            MqttClientConnectResult result = null;
            try
            {
                // Uses protocol 3.1.1 with the stored endpoint and credentials, and sends the
                // password as its UTF-8 bytes, so a null pwd throws here and the outer catch logs
                // it.
                var options = new MqttClientOptionsBuilder()
                    .WithClientId(clientId)

                    .WithProtocolVersion(MQTTnet.Formatter.MqttProtocolVersion.V311)

                    //IP地址，端口号
                    .WithTcpServer(remoteip, remoteport)

                    //凭据
                    .WithCredentials(user, System.Text.Encoding.UTF8.GetBytes(pwd))
                    .Build();
                // A clean session means the broker keeps no subscriptions for this client id
                // between connections, which is why HandleMqttClientConnected subscribes every
                // stored topic again.
                options.CleanSession = true;

                //MQTT协议发送心跳周期 KeepAlivePeriod设置为5秒
                options.KeepAlivePeriod = TimeSpan.FromSeconds(5);

                // A new client is created on every call, and the handlers are attached before
                // connecting so that this attempt's own connected event is handled.
                var mqttClient = new MqttClientFactory().CreateMqttClient();

                mqttClient.ConnectedAsync += HandleMqttClientConnected;
                mqttClient.DisconnectedAsync += HandleMqttClientDisconnected;
                mqttClient.ApplicationMessageReceivedAsync += HandleMqttApplicationMessageReceived;

                // Stored before connecting so that the handlers, which go through client, act on
                // this instance.
                client = mqttClient;
                try
                {
                    Logger.Info($"教师端连接 {remoteip} {remoteport}");
                    // If ConnectAsync throws, the empty catch ignores it and the method returns
                    // null, so callers must treat null as a failed attempt.
                    result = await mqttClient.ConnectAsync(options, CancellationToken.None);
                    Logger.Info("教师端连接 " + result.ResultCode);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// 断开
        /// </summary>
        /// <returns></returns>
        public async Task StopMqttClient()
        {
            try
            {
                // Handlers are detached first so that disconnecting here does not run
                // HandleMqttClientDisconnected and, with it, a reconnect.
                if (client != null)
                {
                    client.ConnectedAsync -= HandleMqttClientConnected;
                    client.DisconnectedAsync -= HandleMqttClientDisconnected;
                    client.ApplicationMessageReceivedAsync -= HandleMqttApplicationMessageReceived;
                    client?.DisconnectAsync();
                    (client as IDisposable)?.Dispose();
                    // With client null, Publish, PublishAsync and SubscribeAsync return without
                    // sending until StartMqttClient runs again.
                    client = null;
                    await Task.FromResult(0);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// MQTT发布消息
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="payload"></param>
        public async void Publish(string topic, string payload)
        {
            try
            {
                // An empty topic or payload, or a missing or disconnected client, drops the
                // message without any error.
                if (string.IsNullOrEmpty(topic))
                {
                    return;
                }
                if (string.IsNullOrEmpty(payload))
                {
                    return;
                }
                if (client?.IsConnected != true)
                {
                    return;
                }
                // The text is sent as UTF-8 bytes, and the retain flag is left unset.
                var message = new MQTTnet.MqttApplicationMessage
                {
                    Topic = topic,
                    Payload = new ReadOnlySequence<byte>(System.Text.Encoding.UTF8.GetBytes(payload))
                };
                await client.PublishAsync(message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #region 客户端事件处理

        //客户端连接事件处理
        private async Task HandleMqttClientConnected(MqttClientConnectedEventArgs e)
        {
            try
            {
                // Replays every stored topic on each connect; the lock stops SubscribeAsync and
                // UnsubscribeAsync from changing the list during the loop.
                lock (lockobj)
                {
                    foreach (var topic in Topics)
                    {
                        if (!string.IsNullOrEmpty(topic))
                        {
                            client.SubscribeAsync(topic);
                        }
                    }
                }
                if (ClientConnect != null)
                {
                    // The connection is reported with this client's id and an empty address.
                    await ClientConnect?.Invoke(new MqttConnectEventArgs(clientId, string.Empty));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //客户端断开事件处理
        private async Task HandleMqttClientDisconnected(MQTTnet.MqttClientDisconnectedEventArgs e)
        {
            try
            {
                // With no handler attached, a dropped connection always leads to a reconnect
                // attempt.
                bool reconnect = true;
                if (ClientDisConnect != null)
                {
                    reconnect = ClientDisConnect(null);
                }
                if (reconnect)
                {
                    try
                    {
                        // The old client is disconnected before StartMqttClient builds a new one
                        // and overwrites client.
                        await client.DisconnectAsync();
                        await StartMqttClient();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
                else
                {
                    // StopMqttClient detaches the handlers and disposes the client, leaving the
                    // service offline until it is started again.
                    await StopMqttClient();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //客户端消息接收处理
        private async Task HandleMqttApplicationMessageReceived(MQTTnet.MqttApplicationMessageReceivedEventArgs e)
        {
            try
            {
                // The payload sequence is copied into an array before it is handed to subscribers.
                MessageReceived?.Invoke(new MqttMessageEventArgs(e.ClientId, e.ApplicationMessage.Topic, e.ApplicationMessage.Payload.ToArray()));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion 客户端事件处理

        #region MqttService

        /// <summary>
        /// Unlike Publish, this takes raw bytes, allows an empty payload and lets the caller set
        /// the retain flag; messages are still dropped while the client is not connected.
        /// </summary>
        public async Task PublishAsync(string topic, byte[] payload, bool retain)
        {
            try
            {
                if (string.IsNullOrEmpty(topic))
                {
                    return;
                }
                if (client?.IsConnected != true)
                {
                    return;
                }
                var message = new MQTTnet.MqttApplicationMessage
                {
                    Topic = topic,
                    Payload = new ReadOnlySequence<byte>(payload),
                    Retain = retain
                };
                await client.PublishAsync(message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async Task SubscribeAsync(string topic)
        {
            try
            {
                lock (lockobj)
                {
                    // Duplicates are ignored, so a topic is stored once however often it is
                    // subscribed.
                    if (!Topics.Contains(topic))
                    {
                        Topics.Add(topic);
                    }
                }
                // While offline the topic is only stored, and HandleMqttClientConnected subscribes
                // it on the next connection.
                if (client?.IsConnected == true)
                {
                    await client.SubscribeAsync(topic);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public async Task UnsubscribeAsync(string topic)
        {
            try
            {
                lock (lockobj)
                {
                    // Removed from the stored list so that it is not replayed on the next
                    // reconnect.
                    if (Topics.Contains(topic))
                    {
                        Topics.Remove(topic);
                    }
                }
                await client.UnsubscribeAsync(topic);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion MqttService
    }
}
