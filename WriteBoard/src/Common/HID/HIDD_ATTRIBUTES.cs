/*
 * Holds a HID device's vendor ID, product ID and version number.
 */
using System;

namespace Cynebex.Drawing.Common.HID
{
	public struct HIDD_ATTRIBUTES
	{
		public int Size;
		public UInt16 VendorID;
		public UInt16 ProductID;
		public UInt16 VersionNumber;
	}
}
