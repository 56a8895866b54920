namespace Cynebex.Mqtt
{
    using MQTTnet;
    using MQTTnet.Client;
    using MQTTnet.Client.Connecting;
    using MQTTnet.Client.Disconnecting;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Process-wide broker client shared through Instance.
    /// </summary>
    public class MqttClient : IMqttClient
    {
        private readonly string clientId;

        public static IMqttClient Instance { get; private set; }

        static MqttClient()
        {
            Instance = new MqttClient();
        }

        protected MqttConfiguration MqttConfiguration { get; private set; }
        private MQTTnet.Client.IMqttClient mqttClient;
        public event Action Connected;
        public event Action Disconnected;
        public event Func<MqttMessageEventArgs, Task> MessageReceived;

        private readonly List<string> topicFilters = new List<string>();

        private MqttClient()
        {
            // Client id joins the application type and process id, e.g. "RalnebexBoard1234", so
            // programs stay distinct.
            this.clientId = $"{CynebexOptions.ApplicationType}{System.Diagnostics.Process.GetCurrentProcess().Id}";
            this.MqttConfiguration = new MqttConfiguration();
        }

        public async Task StartAsync()
        {
            // Only yields; it makes no connection, so mqttClient stays null.
            await Task.Delay(1);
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
            // Publishing while disconnected drops the message silently.
            if (!(this.mqttClient?.IsConnected ?? false))
            {
                return;
            }
            await this.mqttClient.PublishAsync(new MqttApplicationMessage()
            {
                Topic = topic,
                Payload = payload,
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
            // Topics are remembered even while offline so they can be subscribed on connect;
            // duplicates are ignored.
            if (!topicFilters.Contains(topic))
            {
                this.topicFilters.Add(topic);
                if (this.mqttClient?.IsConnected ?? false)
                {
                    await this.mqttClient.SubscribeAsync(topic);
                }
            }
        }

        /// <summary>
        /// async void: exceptions escaping here are not observed by any caller.
        /// </summary>
        private async void HandleMqttClientConnected(MqttClientConnectedEventArgs e)
        {
            // 订阅主题，等待任务结束
            try
            {
                // Resubscribes every remembered topic after each connect, since a new session may
                // have lost them.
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
                System.Console.WriteLine(exp);
            }
            if (this.Connected != null)
            {
                // Connected runs on the thread pool so handlers do not block the client's event
                // thread.
                await Task.Run(() =>
                {
                    this.Connected();
                });
            }
        }

        private async void HandleMqttClientDisconnected(MqttClientDisconnectedEventArgs e)
        {
            // 重新连接MQTT客户端
            try
            {
                // Reconnects after a one-second pause; a failure is only written to the console.
                await this.mqttClient.DisconnectAsync();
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

        private async void HandleMqttApplicationMessageReceived(MQTTnet.MqttApplicationMessageReceivedEventArgs e)
        {
            // Throws when no MessageReceived handler is attached.
            await this.MessageReceived.Invoke(new MqttMessageEventArgs(
                e.ClientId,
                e.ApplicationMessage.Topic,
                e.ApplicationMessage.Payload));
        }
    }
}
