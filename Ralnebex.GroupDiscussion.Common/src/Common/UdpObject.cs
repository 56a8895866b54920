/*
 * Carries one teacher's broadcast IP and MQTT port, which the group side stores keyed by IP.
 */
namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// UDP广播内容：教师端IP和MQ服务端口
    /// </summary>
    public class UdpObject
    {
        public string IP { get; set; }

        public int Port { get; set; }
    }
}
