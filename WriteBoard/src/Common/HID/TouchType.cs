/*
 * Kinds of touch input: pen, eraser or open key, with None being zero.
 */
namespace Cynebex.Drawing.Common.HID
{
	public enum TouchType
	{
		None = 0,
		Pen = 1,
		Eraser = 2,
		OpenKey = 3
	}
}
