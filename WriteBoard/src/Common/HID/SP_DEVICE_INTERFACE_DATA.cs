/*
 * Mirrors the SetupAPI device interface record, with cbSize carrying the structure's size.
 */
using System;

namespace Cynebex.Drawing.Common.HID
{
	public struct SP_DEVICE_INTERFACE_DATA
	{
		public int cbSize;
		public Guid interfaceClassGuid;
		public int flags;
		public IntPtr reserved;
	}
}
