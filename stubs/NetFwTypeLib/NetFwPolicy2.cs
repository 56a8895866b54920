// Stand-in for the Windows Firewall COM API (HNetCfg.FwPolicy2, NetFwTypeLib), which has no managed
// package: the members IPHelper.NetFwAddAppsPolicy2 uses. On Windows it hands on to the system
// firewall (HNetCfg.FwPolicy2 and HNetCfg.FWRule, created by ProgID); elsewhere it keeps a rule list
// in the process, opens no port and changes no system firewall.
using System;
using System.Collections;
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

    /// <summary>The firewall policy: the system's on Windows, else one rule list shared in the process.</summary>
    public class NetFwPolicy2
    {
        public NetFwRules Rules { get; } = new NetFwRules(OperatingSystem.IsWindows() ? ((dynamic)CreateByProgID("HNetCfg.FwPolicy2")).Rules : null);

        internal static object CreateByProgID(string progID) => Activator.CreateInstance(Type.GetTypeFromProgID(progID, true));
    }

    /// <summary>The policy's rules: the system firewall's rule collection, or the process's list.</summary>
    public class NetFwRules : IEnumerable<NetFwRule>
    {
        private static readonly List<NetFwRule> rules = new List<NetFwRule>();
        private readonly dynamic system;

        internal NetFwRules(object system) => this.system = system;

        public void Add(NetFwRule rule)
        {
            if (system == null)
            {
                rules.Add(rule);
                return;
            }
            dynamic fwRule = NetFwPolicy2.CreateByProgID("HNetCfg.FWRule");
            fwRule.Name = rule.Name;
            fwRule.ApplicationName = rule.ApplicationName;
            fwRule.Direction = 1; // NET_FW_RULE_DIR_IN
            fwRule.Action = 1;    // NET_FW_ACTION_ALLOW
            fwRule.Enabled = rule.Enabled;
            system.Add(fwRule);
        }

        public IEnumerator<NetFwRule> GetEnumerator() => system == null ? rules.GetEnumerator() : SystemRules();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private IEnumerator<NetFwRule> SystemRules()
        {
            foreach (dynamic rule in (IEnumerable)system)
            {
                yield return new NetFwRule { Name = rule.Name, ApplicationName = rule.ApplicationName, Enabled = rule.Enabled };
            }
        }
    }
}
