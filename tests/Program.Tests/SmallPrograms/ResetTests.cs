/*
 * Tests two helpers of the separate Reset program through reflection: GetAppDirectory, which
 * resolves the app folder from an ini file beside the test binaries or else from Reset's assembly
 * version, and a Logger that writes its log folder on Flush. The helper method writes or deletes
 * that ini file before each call and always deletes it afterwards.
 */
using System;
using System.IO;
using System.Reflection;
using Program.Tests.GroupDiscussion;
using Xunit;

namespace Program.Tests.SmallPrograms
{
    public class ResetTests
    {
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IniFile");

        // Reset's Program is internal (and its Logger sits in the global namespace), so it is
        // reached by reflection rather than InternalsVisibleTo.
        private static readonly Assembly Reset = Assembly.Load("Ralnebex.GroupDiscussion.Reset");

        /// <summary>Runs Reset's GetAppDirectory with the given ini file content (none when null).</summary>
        private static DirectoryInfo GetAppDirectory(string ini)
        {
            var method = Reset.GetType("Ralnebex.GroupDiscussion.Reset.Program")
                .GetMethod("GetAppDirectory", BindingFlags.NonPublic | BindingFlags.Static);
            // Null deletes the ini file and any other text becomes its whole content, so each test
            // decides exactly what GetAppDirectory finds.
            if (ini == null)
                File.Delete(IniPath);
            else
                File.WriteAllText(IniPath, ini);
            try
            {
                return (DirectoryInfo)method.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets tests assert on the real exception type
                // rather than on TargetInvocationException, though its stack trace restarts here.
                throw e.InnerException;
            }
            finally
            {
                File.Delete(IniPath);
            }
        }

        [Fact]
        public void AppDirectoryComesFromIniCurrentVersion()
        {
            // Only the StartUp section counts: the CurrentVersion in Other is ignored, the key
            // matches regardless of case, spaces around the equals sign are trimmed and the
            // semicolon line is skipped, giving app-1.2.3.
            var dir = GetAppDirectory("[Other]\nCurrentVersion=9.9.9\n[StartUp]\n; comment\ncurrentversion = 1.2.3\n");
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app-1.2.3"), dir.FullName);
            // The folder's parent must be the base directory itself, compared without its trailing
            // separator.
            Assert.Equal(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName.TrimEnd('/', '\\'), dir.Parent.FullName);
        }

        [Fact]
        public void AppDirectoryFallsBackToAssemblyVersionWithoutIni()
        {
            var version = Reset.GetName().Version;
            // With no ini file, the folder name is app- followed by the ToString text of Reset's
            // assembly version.
            Assert.Equal("app-" + version, GetAppDirectory(null).Name);
        }

        [Fact]
        public void MalformedVersionThrows()
        {
            // ThrowsAny passes for ArgumentException or any type derived from it.
            Assert.ThrowsAny<ArgumentException>(() => GetAppDirectory("[StartUp]\nCurrentVersion=abc\n"));
        }

        [Fact]
        public void LoggerFlushCreatesItsLogFolder()
        {
            var logger = Reset.GetType("Logger");
            AppDataSandbox.Fix("reset-appdata", logger);
            string dir = (string)logger.GetField("_logDir", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            logger.GetMethod("Info").Invoke(null, new object[] { "closing" });
            logger.GetMethod("Flush").Invoke(null, null);
            // Single requires exactly one .log file in the logger's folder after Flush, and its
            // text must hold the level tag directly followed by the message.
            Assert.Contains("[Info]closing", File.ReadAllText(Assert.Single(Directory.GetFiles(dir, "*.log"))));
        }
    }
}
