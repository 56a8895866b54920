/*
 * Checks that Logger writes Info lines to its file under the sandboxed LogPath and leaves Debug
 * lines out.
 */
using System;
using System.IO;
using Ralnebex.GroupDiscussion;
using Xunit;

namespace Program.Tests.GroupDiscussion
{
    [Collection("GroupDiscussion")]
    public class LoggerTests
    {
        [Fact]
        public void LoggerWritesToItsLogFile()
        {
            _ = AppDataSandbox.MqttConfigPath;
            // Passing false keeps the test from hooking process-wide exception handlers.
            Logger.Initialize(useGlobalExceptionHandler: false);
            // A fresh marker tells this run's line apart from older ones in the same file.
            string marker = Guid.NewGuid().ToString("N");

            Logger.Info(marker);
            Logger.Debug("debug-" + marker);

            // The file is named after the running app, so a domain named testhost.exe writes
            // testhost.log.
            string logFile = RalnebexGroupDiscussionConsts.ApplicationData.LogPath + "\\" + AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "") + ".log";
            string log = File.ReadAllText(logFile);
            Assert.Contains("INFO", log);
            Assert.Contains(marker, log);
            Assert.DoesNotContain("debug-" + marker, log);
        }
    }
}
