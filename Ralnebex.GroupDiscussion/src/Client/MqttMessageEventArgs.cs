/*
 * One received MQTT message: the sender's client ID, the topic and the raw payload, set only by
 * the constructor.
 */
namespace Ralnebex.GroupDiscussion.Client
{
    public class MqttMessageEventArgs
    {
        /// <summary>
        /// 客户端Id
        /// </summary>
        public string ClientId { get; private set; }

        /// <summary>
        /// 主题
        /// </summary>
        public string Topic { get; private set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public byte[] Payload { get; private set; }

        public MqttMessageEventArgs(string clientId, string topic, byte[] payload)
        {
            ClientId = clientId;
            Topic = topic;
            // The payload array is stored as passed, not copied, so later changes to the caller's
            // array show through.
            Payload = payload;
        }
    }
}
