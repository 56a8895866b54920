/*
 * Thin ILogger wrapper over an NLog named logger. A static Initialize replaces NLog's whole
 * configuration with a single rolling UTF-8 file target.
 */
using System;
using System.Text;
using NLog;
using System.Diagnostics;
using NLog.Config;
using NLog.Targets;

namespace Ralnebex.GroupDiscussion
{
    internal class NLogLogger : ILogger
    {
        private readonly NLog.ILogger logger;

        public static void Initialize(string fileName)
        {
            var config = new LoggingConfiguration();
            var fileTarget = new FileTarget("logfile")
            {
                Encoding = Encoding.UTF8,
                FileName = fileName,
                Layout = "${longdate} ${level:uppercase=true} ${logger} ${message} ${exception:format=ToString}",
                ArchiveAboveSize = 5 * 1024 * 1024,
                MaxArchiveFiles = 10,
                MaxArchiveDays = 7,
            };
            // Only Info through Fatal reach the file, so Debug calls are dropped.
            config.AddRule(LogLevel.Info, LogLevel.Fatal, fileTarget);
            // Assigning replaces any earlier configuration, and existing loggers are reconfigured,
            // so a second Initialize redirects every logger to the new file.
            LogManager.Configuration = config;
        }

        public NLogLogger(string name)
        {
            logger = LogManager.GetLogger(name);
        }

        public void Debug(string message) => logger.Debug(message);

        public void Info(string message) => logger.Info(message);

        public void Warn(string message) => logger.Warn(message);

        public void Error(string message) => logger.Error(message);

        public void Error(Exception e) => logger.Error(e);

        public void Error(Exception e, string message) => logger.Error(e, message);

        public void Fatal(string message) => logger.Fatal(message);

        public void Fatal(Exception e) => logger.Fatal(e);

        public void Fatal(Exception e, string message) => logger.Fatal(e, message);
    }
}
