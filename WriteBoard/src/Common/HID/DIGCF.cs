using System;

namespace Cynebex.Drawing.Common.HID
{
	//
	// 摘要:
	//     Flags controlling what is included in the device information set built by SetupDiGetClassDevs
	/// <remarks>
	/// https://msdn.microsoft.com/en-us/library/windows/hardware/ff538281(v=vs.85).aspx
	/// </remarks>
	public enum DIGCF
	{
        //
        // 摘要:
        //     Return only the device that is associated with the system default device interface,
        //     if one is set, for the specified device interface classes.
        DIGCF_DEFAULT = 1,

        //
        // 摘要:
        //     Return only devices that are currently present in a system.
        DIGCF_PRESENT = 2,

        //
        // 摘要:
        //     Return a list of installed devices for all device setup classes or all device
        //     interface classes.
        DIGCF_ALLCLASSES = 4,

        //
        // 摘要:
        //     Return only devices that are a part of the current hardware profile.
        DIGCF_PROFILE= 8,

        //
        // 摘要:
        //     Return devices that support device interfaces for the specified device interface
        //     classes.
        DIGCF_DEVICEINTERFACE=16
    }
}
