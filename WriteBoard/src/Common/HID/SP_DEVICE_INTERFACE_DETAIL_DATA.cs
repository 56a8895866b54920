/*
 * Header of the SetupAPI interface detail record, packed on 2-byte boundaries, where devicePath
 * marks the path's start.
 */
using System.Runtime.InteropServices;

namespace Cynebex.Drawing.Common.HID
{
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	internal struct SP_DEVICE_INTERFACE_DETAIL_DATA
	{
		internal int cbSize;
		internal short devicePath;
	}
}
