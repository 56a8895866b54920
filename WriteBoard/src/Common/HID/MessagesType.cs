/*
 * Two-value tag that separates ordinary messages from error messages.
 */
namespace Cynebex.Drawing.Common.HID
{
	public enum MessagesType
	{
		Message,
		Error
	}
}
