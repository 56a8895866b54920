/*
 * Touch phases with fixed numeric codes: Down 7, Move 8, Up 4, None 0.
 */
namespace Cynebex.Drawing.Common.HID
{
	public enum TouchState
	{
		None = 0,
		Down = 7,
		Move = 8,
		Up = 4
	}
}
