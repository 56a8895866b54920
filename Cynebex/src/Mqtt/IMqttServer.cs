namespace Cynebex.Mqtt
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// The suite's local broker.
    /// </summary>
    public interface IMqttServer
    {
        /// <summary>
        /// Raised with the client id of each client that connects.
        /// </summary>
        event Action<string> ClientConnected;

        Task StartAsync();

        Task PublishAsync(string topic, byte[] payload);
    }
}
