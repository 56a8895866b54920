/*
 * Replaces the global NLog configuration with one UTF-8 file target named after the caller, which
 * logs Debug through Fatal and archives by size.
 */
using System.IO;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Ralnebex.Data
{
    public static class ConfigLog
    {
        [System.Obsolete("请使用 Ralnebex.Log")]
        public static void Init(string name)
        {
            var file = Path.Combine(Config.LogDir, name + ".log");
            var config = new LoggingConfiguration();
            // Archives once the file passes 5 × 1048576 = 5,242,880 bytes, keeping at most 10
            // archives and none older than 7 days.
            var logfile = new FileTarget("logfile")
            {
                Encoding = Encoding.UTF8,
                FileName = file,
                Layout = "${longdate} ${level:uppercase=true} " +
                         "${logger} " +
                         "${message} ${exception:format=ToString}",
                ArchiveAboveSize = 5 * 1048576,
                MaxArchiveFiles = 10,
                MaxArchiveDays = 7
            };
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, logfile);
            NLog.LogManager.Configuration = config;
        }
    }
}
