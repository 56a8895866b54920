/*
 * Sequential layout mirrors the Windows device-change broadcast header for interop marshaling.
 */
using System.Runtime.InteropServices;

namespace Cynebex.Drawing.Common.HID
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DEV_BROADCAST_HDR
	{
		public int dbcc_size;
		public int dbcc_devicetype;
		public int dbcc_reserved;
	}
}
