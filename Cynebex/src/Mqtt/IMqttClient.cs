namespace Cynebex.Mqtt
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Client of the suite's local broker, as the distributed event bus uses it.
    /// </summary>
    public interface IMqttClient
    {
        event Action Connected;

        event Action Disconnected;

        event Func<MqttMessageEventArgs, Task> MessageReceived;

        Task StartAsync();

        Task PublishAsync(string topic, byte[] payload, bool retain = false);

        Task SubscribeAsync(string topic);
    }
}
