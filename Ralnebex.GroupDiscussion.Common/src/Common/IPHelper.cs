/*
 * Picks the IPv4 address this machine should use and registers a Windows Firewall rule for a
 * program, through NetWorkHelper and the NetFwTypeLib COM policy.
 */
using NetFwTypeLib;
using Ralnebex.GroupDiscussion.ScreenShare;
using System.Linq;

namespace Ralnebex.GroupDiscussion.Common
{
    /// <summary>
    /// 本机IP与防火墙规则
    /// </summary>
    public static class IPHelper
    {
        /// <summary>
        /// 本机IPv4：最后一个已连接网卡的地址，跳过192.168.137网段（WiFi共享）；没有则为空
        /// </summary>
        public static string GetLocalIP()
        {
            string ip = string.Empty;
            foreach (var network in NetWorkHelper.GetNetWorks())
            {
                // Each match overwrites ip, so with two connected adapters the one listed later
                // wins; with none, the empty string is returned.
                if (network.IsConnect && !network.IP.StartsWith("192.168.137"))
                {
                    ip = network.IP;
                }
            }
            return ip;
        }

        /// <summary>
        /// 添加防火墙入站规则，允许程序通过；同名规则已存在则不再添加
        /// </summary>
        /// <param name="name">规则名</param>
        /// <param name="path">程序路径</param>
        public static void NetFwAddAppsPolicy2(string name, string path)
        {
            var policy = new NetFwPolicy2();
            // Rules are matched by name alone; the program path of an existing rule with that name
            // is not checked.
            if (policy.Rules.Any(r => r.Name == name))
            {
                return;
            }
            policy.Rules.Add(new NetFwRule
            {
                Name = name,
                ApplicationName = path,
                Enabled = true
            });
        }
    }
}
