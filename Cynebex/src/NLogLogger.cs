/*
 * Adapts NLog to the program's ILogger. Initialize replaces NLog's whole configuration with two
 * file rules that apply to every logger name: Info and above go to all_info.log, and Error and
 * above also go to all_error.log. Each file is split once it passes 5 MB. Each instance wraps the
 * NLog logger of the given name, so instances created with the same name write through one logger.
 */
namespace Cynebex
{
    using System;
    using System.IO;
    using System.Text;
    using NLog;
    using NLog.Config;
    using NLog.Layouts;
    using NLog.Targets;
    using ILogger = Ralnebex.GroupDiscussion.ILogger;

    internal class NLogLogger : ILogger
    {
        private readonly NLog.ILogger logger;

        public static void Initialize(string logDir)
        {
            // Assigning a new configuration discards any earlier one, including one loaded from a
            // config file.
            var config = new LoggingConfiguration();
            config.AddRule(
                LogLevel.Info, LogLevel.Fatal,
                new FileTarget
                {
                    Encoding = Encoding.UTF8,
                    FileName = Path.Combine(logDir, "all_info.log"),
                    Layout = "${longdate} ${level:uppercase=true} ${logger} ${message} ${exception:format=ToString}",
                    ArchiveAboveSize = 5 * 1024 * 1024, // 文件大小超过该数值则自动分割
                    MaxArchiveFiles = 10, // 最大备份文件的个数
                    MaxArchiveDays = 7, // 日期个数
                    KeepFileOpen = false,
                },
                "*");
            config.AddRule(
                LogLevel.Error, LogLevel.Fatal,
                new FileTarget
                {
                    Encoding = Encoding.UTF8,
                    FileName = Path.Combine(logDir, "all_error.log"),
                    Layout = "${longdate} ${level:uppercase=true} ${logger} ${message} ${exception:format=ToString}",
                    ArchiveAboveSize = 5 * 1024 * 1024, // 文件大小超过该数值则自动分割
                    MaxArchiveFiles = 10, // 最大备份文件的个数
                    MaxArchiveDays = 7, // 日期个数
                    KeepFileOpen = false,
                },
                "*");
            LogManager.Configuration = config;
        }

        public NLogLogger(string name)
        {
            // LogManager returns the same logger for the same name, so creating a wrapper per call
            // does not multiply NLog loggers.
            this.logger = LogManager.GetLogger(name);
        }

        public void Debug(string message)
        {
            logger.Debug(message);
        }

        public void Info(string message)
        {
            logger.Info(message);
        }

        public void Warn(string message)
        {
            logger.Warn(message);
        }

        public void Error(string message)
        {
            logger.Error(message);
        }

        public void Error(Exception e)
        {
            logger.Error(e);
        }

        public void Error(Exception e, string message)
        {
            logger.Error(e, message);
        }

        public void Fatal(string message)
        {
            logger.Fatal(message);
        }

        public void Fatal(Exception e)
        {
            logger.Fatal(e);
        }

        public void Fatal(Exception e, string message)
        {
            logger.Fatal(e, message);
        }
    }
}
