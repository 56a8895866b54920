/*
 * Hooks process-wide unhandled exceptions and unobserved task exceptions, and writes each one to
 * Logger as an error.
 */
using System;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    internal class GlobalExceptionHandler
    {
        public static void Use()
        {
            // Each call adds another subscription, so calling Use twice logs every exception
            // twice. Logging here does not stop the runtime from terminating on an unhandled
            // exception.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Error($"UnhandledException: {e.ExceptionObject}");
        }

        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Logger.Error($"UnobservedTaskException: {e.Exception}");
        }
    }
}
