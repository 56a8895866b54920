/*
 * Replaces NLog's whole configuration with a single UTF-8 file target, named after the argument
 * inside Config.LogDir, that takes Debug through Fatal from every logger.
 */
using System;
using System.IO;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Cynebex.Data
{
    public static class ConfigLog
    {
        [Obsolete("请使用 Log")]
        public static void Init(string name)
        {
            var fileName = Path.Combine(Config.LogDir, name + ".log");
            var config = new LoggingConfiguration();
            var logfile = new FileTarget("logfile")
            {
                Encoding = Encoding.UTF8,
                FileName = fileName
            };
            logfile.Layout = "${longdate} ${level:uppercase=true} ${logger} ${message} ${exception:format=ToString}";
            // Rolls over above 5 * 1024 * 1024 = 5,242,880 bytes, keeping at most 10 archives and
            // none older than 7 days.
            logfile.ArchiveAboveSize = 5 * 1024 * 1024;
            logfile.MaxArchiveFiles = 10;
            logfile.MaxArchiveDays = 7;
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, logfile, "*");
            LogManager.Configuration = config;
        }
    }
}
