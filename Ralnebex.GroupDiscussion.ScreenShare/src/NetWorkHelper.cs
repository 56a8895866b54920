using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Ralnebex.GroupDiscussion.ScreenShare
{
    public class NetWorkHelper
    {
        private static bool BackgroundThreadIsRunning = false;
        /// <summary>
        /// One entry per IPv4 address of an adapter, so an adapter with two IPv4 addresses gives
        /// two entries.
        /// </summary>
        public class NetWork:IComparable
        {
            public string NetWorkName;
            public string NetCardDes;
            public string IP;

            public string Mac;
            public int Rate;
            public bool IsConnect;
            public bool IsWireless;



            /// <summary>
            /// Returns 1 when name, description, IP, wireless flag, MAC and connect state all
            /// match, otherwise 0. Rate is not compared. Callers test for == 1. Throws
            /// InvalidCastException if obj is not a NetWork.
            /// </summary>
            public int CompareTo(object obj)
            {
                NetWork n=(NetWork)obj;
                
                if (n.NetWorkName == NetWorkName && n.NetCardDes == NetCardDes && n.IP == IP &&n.IsWireless==IsWireless&&n.Mac==Mac&&n.IsConnect==IsConnect)
                {
                    return 1;
                }
                return 0;
            }

            public override string ToString()
            {
                return NetWorkName;
            }
        }


        public enum NetStateType
        {
            None,
            Add,
            Delete,
            On,
            Off,


            IPChange,

            AddHotSpot,
            RemoveHotSpot
        }

        public class NetEventArgs : EventArgs
        {
            public NetStateType StateType;

            public NetEventArgs(NetStateType type)
            {
                this.StateType = type;
            }
        }

        /// <summary>
        /// Raised with a null sender and a NetEventArgs carrying the change type.
        /// </summary>
        public event EventHandler NetChangedHandler;//网络变化的时候执行
        private static NetWorkHelper _instance = null;
        private static object _locker = new object();
        private List<NetWork> NetWorkList;

        private NetWork _curNetWork;
        public NetWork curNetWork
        {
            get { return _curNetWork; }
        }

    
        /// <summary>
        /// The first ValidateState only records the adapter list as a baseline; no event can fire
        /// because NetWorkList is still null.
        /// </summary>
        private NetWorkHelper()
        {
            ValidateState();
        }

        public static List<NetWork> GetNetWorks()
        {
            NetworkInterface[] NetCards = NetworkInterface.GetAllNetworkInterfaces();
            List<NetWork> list = new List<NetWork>();
            foreach (NetworkInterface t in NetCards)
            {
                // Only Ethernet and Wi-Fi adapters are listed, and those whose name or description
                // contains one of the excluded strings below are left out.
                if ((t.NetworkInterfaceType == NetworkInterfaceType.Ethernet || t.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                {
                    UnicastIPAddressInformationCollection UnicastIPInfoCol = t.GetIPProperties().UnicastAddresses;
                    foreach (UnicastIPAddressInformation UnicatIPInfo in UnicastIPInfoCol)
                    {
                        if (UnicatIPInfo.Address.AddressFamily == AddressFamily.InterNetwork && !t.Name.Contains("VMware Network Adapter") && !t.Name.Contains("SSTAP") && !t.Name.Contains("Loopback Adapter")
                             && !t.Description.Contains("Bluetooth Device"))
                        {
                            // Mac has no separators, e.g. "001A2B3C4D5E". Rate is left at 0.
                            list.Add(new NetWork()
                            {
                                NetWorkName = t.Name,
                                IP = UnicatIPInfo.Address.ToString(),
                                NetCardDes = t.Description,
                                IsConnect = (t.OperationalStatus == OperationalStatus.Up) ? true : false,
                                Mac = t.GetPhysicalAddress().ToString(),
                                IsWireless = (t.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) ? true : false

                            });
                        }
                    }
                }
            }
            return list;
        }

        public void AddHotSpot()
        {
            if (NetChangedHandler != null)
            {
                NetChangedHandler(null, new NetWorkHelper.NetEventArgs(NetWorkHelper.NetStateType.AddHotSpot));
            }
        }

        public void RemoveHotSpot ()
        {
            if (NetChangedHandler != null)
            {
                NetChangedHandler(null, new NetWorkHelper.NetEventArgs(NetWorkHelper.NetStateType.RemoveHotSpot));
            }

        }

        /// <summary>
        /// Only IPv4 host addresses are returned. On a DNS failure the addresses gathered so far
        /// are returned, possibly none.
        /// </summary>
        public static List<string> GetLocalIP()
        {
            List<string> ip = new List<string>();
            try
            {
                IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
                for (int i = 0; i < IpEntry.AddressList.Length; i++)
                {
                    if (IpEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        ip.Add(IpEntry.AddressList[i].ToString());
                    }
                }
                return ip;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Data.ToString());
                return ip;
            }
        }

        /// <summary>
        /// Double-checked locking, so only one instance is created even when first called from
        /// several threads.
        /// </summary>
        public static NetWorkHelper GetInstance()
        {
            if (_instance == null)
            {
                lock (_locker)
                {
                    if (_instance == null)
                    {
                        _instance = new NetWorkHelper();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// An exact name match returns its IP even if the adapter is disconnected. Otherwise the
        /// first connected adapter whose IP is a DNS host address is used, and netName is
        /// overwritten with its name. Returns "" when nothing matches.
        /// </summary>
        public static string GetIPByName(ref string netName)
        {
            List<NetWork> list = GetNetWorks();
            foreach (NetWork item in list)
            {
                if (item.NetWorkName == netName)
                {

                    return item.IP;
                }
            }

            List<string> ips = GetLocalIP();
            foreach (string ip in ips)
            {
                foreach (NetWork item in list)
                {
                    if (item.IP == ip && item.IsConnect)
                    {
                        netName = item.NetWorkName;
                        return item.IP;
                    }
                }
            }
            return "";
        }

        public static NetWork GetNetWorkByName(ref string netName)
        {
            List<NetWork> list = GetNetWorks();
            foreach (NetWork item in list)
            {
                Console.WriteLine(item.NetWorkName + "****" + netName);
                // Link-local 169.254.x.x addresses are passed over, so such an adapter falls
                // through to the host-address lookup below.
                if (item.NetWorkName == netName && !item.IP.StartsWith("169.254"))
                {
                    return item;
                }
            }

            // Unlike GetIPByName, this fallback does not require the adapter to be connected.
            // Returns null when nothing matches.
            var ips = GetLocalIP();
            foreach (string ip in ips)
            {
                foreach (NetWork item in list)
                {
                    if (item.IP == ip)
                    {
                        netName = item.NetWorkName;
                        return item;
                    }
                }
            }
            return null;
        }

        public void StartBackGroundThread()
        {
        }

        public void StopBackGroundThread()
        {
            BackgroundThreadIsRunning = false;
        }

        public void CurNetWork(NetWork work)
        {
            _curNetWork = work;
        }

        /// <summary>
        /// True when every entry of l1 has an equal entry in l2. Only one direction is checked, so
        /// entries present only in l2 do not make it false.
        /// </summary>
        private bool Compare(List<NetWork> l1, List<NetWork> l2)
        {
            foreach (NetWork n in l1)
            {
                bool match = false;
                foreach (NetWork n2 in l2)
                {
                    if (n.CompareTo(n2) == 1)
                    {
                        match = true;
                        break;
                    }
                }
                if (!match)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up n1 by name in l1. Identical gives None. A connect-state change is written back
        /// into n1 and gives On or Off. Otherwise a different IP gives IPChange. Anything else,
        /// including no entry with that name, gives Delete.
        /// </summary>
        private NetStateType Compare(List<NetWork> l1, ref NetWork n1)
        {
            foreach (NetWork n0 in l1)
            {
                if (n1.CompareTo(n0) == 1)
                {
                    return NetStateType.None;
                }
            }
            foreach (NetWork n2 in l1)
            {
                if (n2.NetWorkName == n1.NetWorkName)
                {

                    if (n1.CompareTo(n2) == 1)
                    {
                        return NetStateType.None;
                    }
                    else
                    {
                        if (n1.IsConnect == true && n2.IsConnect == false)
                        {
                            n1.IsConnect = false;
                            return NetStateType.Off;
                        }
                        else if (n1.IsConnect == false && n2.IsConnect == true)
                        {
                            n1.IsConnect = true;
                            return NetStateType.On;
                        }
                        if (n1.IP != n2.IP)
                        {
                            Console.WriteLine("IP有变化");
                            return NetStateType.IPChange;
                        }
                    }

                }
            }

            return NetStateType.Delete;
        }

        /// <summary>
        /// Compares a fresh adapter list with the previous snapshot and raises NetChangedHandler.
        /// The snapshot is replaced in every case, so the next call compares against this list.
        /// </summary>
        public void ValidateState()
        {
            var list = GetNetWorks();
            if (NetWorkList != null)
            {
                if (curNetWork == null)//当前没有连接网络，检测是否有新的网络
                {
                    // With no current network, only a change where the new list is longer raises
                    // Add; removals alone raise nothing.
                    if (!Compare(NetWorkList, list))
                    {
                        if (list.Count > NetWorkList.Count)
                        {
                            if (NetChangedHandler != null)
                            {

                                NetChangedHandler(null, new NetWorkHelper.NetEventArgs(NetWorkHelper.NetStateType.Add));
                            }
                        }
                    }
                }
                else
                {

                    NetStateType state = Compare(list, ref _curNetWork); 
                    if (state != NetStateType.None && NetChangedHandler != null)
                    {
                        NetChangedHandler(null, new NetWorkHelper.NetEventArgs(state));
                    }
                }
            }
            NetWorkList = list;
        }

        public class WIFISSID
        {

        }

        private void PollNetworkChanges()
        {
            while (BackgroundThreadIsRunning)
            {
                var list = GetNetWorks();
                if (NetWorkList != null)
                {
                    if (curNetWork == null)//当前没有连接网络，检测是否有新的网络
                    {
                        if (!Compare(NetWorkList, list))
                        {
                            if (list.Count > NetWorkList.Count)
                            {
                                if (NetChangedHandler != null)
                                {

                                    NetChangedHandler(null, new NetWorkHelper.NetEventArgs(NetWorkHelper.NetStateType.Add));
                                }
                            }
                        }
                    }
                    else
                    {

                        NetStateType state = Compare(list, ref _curNetWork);
                        if (state != NetStateType.None&&NetChangedHandler != null)
                        {
                            NetChangedHandler(null, new NetWorkHelper.NetEventArgs(state));
                        }
                    }
                }
                NetWorkList = list;
                Thread.Sleep(3000);
            }
        }
    }
}
