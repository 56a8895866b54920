/*
 * Static logging facade. A default NLog-backed logger named after the executable serves the static
 * methods. Initialize points NLog at a log file and can install the global exception hooks.
 * GetLogger hands out loggers named after the calling class.
 */
using System;
using System.Diagnostics;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class Logger
    {
        private static readonly ILogger logger;

        static Logger()
        {
            logger = GetLogger();
            // The name is the app domain's friendly name with ".exe" removed, so "App.exe" becomes
            // "App".
            logger = new NLogLogger(AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "") ?? "");
        }

        public static void Initialize(bool useGlobalExceptionHandler = true)
        {
            var fileName = AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "") ?? "";
            // Logger's static constructor has already run by this line, so the default logger
            // already exists; it picks up the file configuration once NLogLogger.Initialize
            // assigns it.
            NLogLogger.Initialize(RalnebexGroupDiscussionConsts.ApplicationData.LogPath + "\\" + fileName + ".log");
            if (useGlobalExceptionHandler)
            {
                GlobalExceptionHandler.Use();
            }
        }

        public static ILogger GetLogger()
        {
            // Skipping one frame drops GetLogger itself, so frame 0 is the caller. For example,
            // the static field initializer in BlackboardHelper gets a logger named after that
            // class.
            StackTrace st = new StackTrace(1, fNeedFileInfo: false);
            var name = st.GetFrame(0).GetMethod().DeclaringType.FullName;
            return new NLogLogger(name);
        }

        #region 日志

        public static void Debug(string message) => logger.Debug(message);

        public static void Info(string message) => logger.Info(message);

        public static void Warn(string message) => logger.Warn(message);

        public static void Error(string message) => logger.Error(message);

        public static void Error(Exception e) => logger.Error(e);

        public static void Error(Exception e, string message) => logger.Error(e, message);

        public static void Fatal(string message) => logger.Fatal(message);

        public static void Fatal(Exception e) => logger.Fatal(e);

        public static void Fatal(Exception e, string message) => logger.Fatal(e, message);

        #endregion
    }

}
