/*
 * Reports the profile name of an adapter's current Wi-Fi connection, given its GUID string,
 * through one shared instance that creates its native Wi-Fi client on first use.
 */
using System;
using NativeWifi;
using System.Linq;

namespace FenleNix
{
    public class NetworkWatcher
    {
        private static NetworkWatcher watcher = null;
        private NativeWifi.WlanClient _client;
        private static readonly object _locker = new object();

        private NativeWifi.WlanClient Client
        {
            get
            {
                if (_client == null) _client = new WlanClient();
                return _client;
            }
        }

        public string GetSSID(string AdapterID)
        {
            try
            {
                Guid guid = Guid.Parse(AdapterID);
                // A malformed GUID, no matching interface, or any exception from the Wi-Fi client
                // all yield null.
                return Client?.Interfaces?.FirstOrDefault(p => p.InterfaceGuid.Equals(guid))?.CurrentConnection.profileName;
            }
            catch { return null; }
        }


        public static NetworkWatcher Instance()
        {
            if (watcher == null)
            {
                lock (_locker)
                {
                    // Rechecked under the lock so threads that both saw null don't each construct
                    // an instance.
                    if (watcher == null)
                    {
                        watcher = new NetworkWatcher();

                    }
                }
            }
            return watcher;
        }

        private NetworkWatcher()
        {
        }

            
    }
}
