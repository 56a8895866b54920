/*
 * Carries one received message: the client id MQTTnet reported, the topic and a copy of the
 * payload bytes.
 */
namespace Cynebex.Mqtt
{
    using System;

    public class MqttMessageEventArgs : EventArgs
    {
        public string ClientId { get; set; }
        public string Topic { get; set; }
        public byte[] Payload { get; set; }

        public MqttMessageEventArgs(string clientId, string topic, byte[] payload)
        {
            this.ClientId = clientId;
            this.Topic = topic;
            this.Payload = payload;
        }
    }
}
