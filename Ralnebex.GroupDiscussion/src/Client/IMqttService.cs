/*
 * MQTT contract for publishing, subscribing and unsubscribing, which also raises message, connect
 * and disconnect events.
 */
using System;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion.Client
{
    public interface IMqttService
    {
        event Func<MqttMessageEventArgs, Task> MessageReceived;

        /// <summary>
        /// Unlike the other two events, disconnect handlers return a bool rather than a Task.
        /// </summary>
        event Func<MqttDisConnectEventArgs, bool> ClientDisConnect;

        event Func<MqttConnectEventArgs, Task> ClientConnect;

        Task PublishAsync(string topic, byte[] payload, bool retain);

        Task SubscribeAsync(string topic);

        Task UnsubscribeAsync(string topic);
    }
}
