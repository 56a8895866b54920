/*
 * Routes installer messages to an NLog logger named InstallHelper at Info level.
 */
using System.Windows;

namespace InstallHelper
{
    internal class App
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("InstallHelper");

        public static void Log(string s)
        {
            logger.Info(s);
        }
    }
}
