using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Program.Tests.SmallPrograms
{
    public class ResetTests
    {
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IniFile");

        // Reset's Program is internal (and its Logger sits in the global namespace), so it is
        // reached by reflection rather than InternalsVisibleTo.
        private static readonly Assembly Reset = Assembly.Load("Ralnebex.GroupDiscussion.Reset");

        private static DirectoryInfo GetAppDirectory()
        {
            var method = Reset.GetType("Ralnebex.GroupDiscussion.Reset.Program")
                .GetMethod("GetAppDirectory", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                return (DirectoryInfo)method.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void AppDirectoryComesFromIniCurrentVersion()
        {
            File.WriteAllText(IniPath, "[Other]\nCurrentVersion=9.9.9\n[StartUp]\n; comment\ncurrentversion = 1.2.3\n");
            try
            {
                var dir = GetAppDirectory();
                Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app-1.2.3"), dir.FullName);
                Assert.Equal(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName.TrimEnd('/', '\\'), dir.Parent.FullName);
            }
            finally
            {
                File.Delete(IniPath);
            }
        }

        [Fact]
        public void AppDirectoryFallsBackToAssemblyVersionWithoutIni()
        {
            File.Delete(IniPath);
            var version = Reset.GetName().Version;
            Assert.Equal("app-" + version, GetAppDirectory().Name);
        }

        [Fact]
        public void MalformedVersionThrows()
        {
            File.WriteAllText(IniPath, "[StartUp]\nCurrentVersion=abc\n");
            try
            {
                Assert.ThrowsAny<ArgumentException>(() => GetAppDirectory());
            }
            finally
            {
                File.Delete(IniPath);
            }
        }
    }
}
