// Stand-in for the Managed Wifi API (namespace NativeWifi), which no package serves. Only the
// members FenleNix calls: WlanClient.Interfaces, WlanInterface.InterfaceGuid and
// WlanInterface.CurrentConnection.profileName. On Windows they do the real work through wlanapi.dll;
// elsewhere wlanapi.dll is missing and creating a WlanClient throws DllNotFoundException.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace NativeWifi
{
    public class WlanClient
    {
        private readonly IntPtr _handle;

        public WlanClient()
        {
            Check(WlanOpenHandle(2, IntPtr.Zero, out _, out _handle));
        }

        /// <summary>The wireless adapters present now.</summary>
        public WlanInterface[] Interfaces
        {
            get
            {
                Check(WlanEnumInterfaces(_handle, IntPtr.Zero, out var list));
                try
                {
                    // WLAN_INTERFACE_INFO_LIST: item count, current index, then items of 532 bytes
                    // (GUID, 256-char description, state).
                    var count = Marshal.ReadInt32(list);
                    var interfaces = new WlanInterface[count];
                    for (int i = 0; i < count; i++)
                    {
                        var guid = Marshal.PtrToStructure<Guid>(list + 8 + i * 532);
                        interfaces[i] = new WlanInterface(_handle, guid);
                    }
                    return interfaces;
                }
                finally
                {
                    WlanFreeMemory(list);
                }
            }
        }

        internal static void Check(int error)
        {
            if (error != 0) throw new Win32Exception(error);
        }

        [DllImport("wlanapi.dll")]
        private static extern int WlanOpenHandle(uint clientVersion, IntPtr reserved, out uint negotiatedVersion, out IntPtr clientHandle);

        [DllImport("wlanapi.dll")]
        private static extern int WlanEnumInterfaces(IntPtr clientHandle, IntPtr reserved, out IntPtr interfaceList);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanQueryInterface(IntPtr clientHandle, ref Guid interfaceGuid, int opCode, IntPtr reserved, out int dataSize, out IntPtr data, out int opcodeValueType);

        [DllImport("wlanapi.dll")]
        internal static extern void WlanFreeMemory(IntPtr memory);
    }

    public class WlanInterface
    {
        private const int CurrentConnectionOpCode = 7;
        private readonly IntPtr _handle;

        internal WlanInterface(IntPtr handle, Guid interfaceGuid)
        {
            _handle = handle;
            InterfaceGuid = interfaceGuid;
        }

        public Guid InterfaceGuid { get; }

        /// <summary>The current connection; throws Win32Exception when the adapter is not connected.</summary>
        public WlanConnectionAttributes CurrentConnection
        {
            get
            {
                var guid = InterfaceGuid;
                WlanClient.Check(WlanClient.WlanQueryInterface(_handle, ref guid, CurrentConnectionOpCode, IntPtr.Zero, out _, out var data, out _));
                try
                {
                    // WLAN_CONNECTION_ATTRIBUTES: state, connection mode, then the 256-char profile name.
                    return new WlanConnectionAttributes { profileName = Marshal.PtrToStringUni(data + 8) };
                }
                finally
                {
                    WlanClient.WlanFreeMemory(data);
                }
            }
        }
    }

    public struct WlanConnectionAttributes
    {
        public string profileName;
    }
}
