/*
 * Pairs a success flag with a message text describing the outcome.
 */
namespace Cynebex.Drawing.Common.HID
{
	public struct ReusltString
	{
		public bool Result;
		public string message;
	}
}
