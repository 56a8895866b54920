/*
 * Classifies a network interface as a hotspot when its description, ignoring case, contains
 * "virtual adapter", through one shared instance created lazily on first request.
 */
using System;
using System.Linq;
using NativeWifi;
using System.Security.Principal;
using System.Net.NetworkInformation;

namespace FenleNix
{
    public class HotSpotAddon
    {
        private static HotSpotAddon addon = null;
        private static readonly object _locker = new object();

        public static HotSpotAddon Instance()
        {
            if (addon == null)
            {
                lock(_locker)
                {
                    if (addon == null) addon = new HotSpotAddon();
                }
            }
            return addon;
        }

        private HotSpotAddon()
        {
        }

        public bool IsHotSpot(NetworkInterface nic)
        {
            // A null interface or description yields null, which isn't true, so the result is
            // false.
            return nic?.Description?.ToLower()?.Contains("virtual adapter") == true;
        }

    }
}
