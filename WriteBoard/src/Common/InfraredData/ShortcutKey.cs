/*
 * Shortcut commands with fixed codes running from 4 to 12, one per action.
 */
namespace Cynebex.Drawing.Common.InfraredData
{
	public enum ShortcutKey
	{
		Switch1 = 4,
		ClearScreen = 5,
		SaveBlackboardWrite = 6,
		PageUp = 7,
		PageDown = 8,
		BlackPen = 9,
		RedPen = 10,
		BluePen = 11,
		Exit = 12

	}
}
