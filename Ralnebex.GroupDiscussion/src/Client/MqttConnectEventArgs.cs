/*
 * Connect event data reuses the disconnect args' client ID and IP unchanged.
 */
namespace Ralnebex.GroupDiscussion.Client
{
    public class MqttConnectEventArgs : MqttDisConnectEventArgs
    {
        public MqttConnectEventArgs(string clientId, string ip) : base(clientId, ip) { }
    }
}
