/*
 * Logging entry points Ini and WriteLog, both with empty bodies.
 */
namespace Cynebex.Drawing.Common.Utility
{
    public static class LogHelper
    {
        public static void Ini()
        {
        }

        public static void WriteLog(string str)
        {
        }
   }
}
