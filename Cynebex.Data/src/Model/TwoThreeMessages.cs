/*
 * String constants naming control messages: heartbeat, minimize, maximize and activate.
 */
namespace Cynebex.Data.Model
{
    public static class TwoThreeMessages
    {
        public const string Heartbeat = "HEARTBEAT";
        public const string Minimize = "MINIMIZE";
        public const string Maximize = "MAXIMIZE ";
        public const string Activate = "ACTIVATE";
    }
}
