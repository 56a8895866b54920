// Stand-in for the Windows Firewall COM API (HNetCfg.FwPolicy2, NetFwTypeLib), which has no managed
// package: a process-local rule list with the members IPHelper.NetFwAddAppsPolicy2 uses. It opens
// no port and changes no system firewall.
using System.Collections.Generic;

namespace NetFwTypeLib
{
    /// <summary>An inbound rule that lets one program through the firewall.</summary>
    public class NetFwRule
    {
        public string Name { get; set; }

        public string ApplicationName { get; set; }

        public bool Enabled { get; set; }
    }

    /// <summary>The firewall policy: its rules, shared by every instance in the process.</summary>
    public class NetFwPolicy2
    {
        private static readonly List<NetFwRule> rules = new List<NetFwRule>();

        public IList<NetFwRule> Rules => rules;
    }
}
