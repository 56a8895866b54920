/*
 * Logs exceptions that reach the process without being caught: unhandled ones on any thread, and
 * faulted tasks whose exceptions were never observed. Use hooks both events. It does not mark task
 * exceptions as observed, and it does not stop the process from ending after an unhandled
 * exception.
 */
namespace Cynebex
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Threading.Tasks;

    internal class GlobalExceptionHandler
    {
        public static void Use()
        {
            // Calling Use twice hooks each handler twice, so each exception is then logged twice.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        private static void CurrentDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
            Log.Error(string.Format("FirstChanceException: {0}", e.Exception));
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Error(string.Format("UnhandledException: {0}", e.ExceptionObject));
        }

        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Log.Error(string.Format("UnobservedTaskException: {0}", e.Exception));
        }
    }
}
