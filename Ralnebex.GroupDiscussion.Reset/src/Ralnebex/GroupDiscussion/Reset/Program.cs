/*
 * Ends a fixed set of related programs. It first resolves the folder of the current version, then
 * checks four executables in that folder (one of them in its Blackboard subfolder) and Update.exe
 * in the parent folder. For each one it looks for a process with that name and path and kills it
 * if found. The first exception stops the sequence and is logged, and the log is flushed once at
 * the end.
 */
using System;
using System.IO;
using System.Reflection;
using TeacherStart;

namespace Ralnebex.GroupDiscussion.Reset
{
    internal class Program
    {
        static void Main(string[] args)
        {
            try
            {
                DirectoryInfo Dir = GetAppDirectory();
                // Dir's string form is the full path built by GetDirectory, and it must equal the
                // running module's path for the process to be found.
                if (ProcessHelper.IsExistProcess("Ralnebex.GroupDiscussion.GroupApp", Dir + "\\Ralnebex.GroupDiscussion.GroupApp.exe") > 0)
                {
                    ProcessHelper.KillProcess("Ralnebex.GroupDiscussion.GroupApp", Dir + "\\Ralnebex.GroupDiscussion.GroupApp.exe");
                }
                if (ProcessHelper.IsExistProcess("Blackboard", Dir + "\\Blackboard\\Blackboard.exe") > 0)
                {
                    ProcessHelper.KillProcess("Blackboard", Dir + "\\Blackboard\\Blackboard.exe");
                }
                if (ProcessHelper.IsExistProcess("TeacherApp", Dir + "\\TeacherApp.exe") > 0)
                {
                    ProcessHelper.KillProcess("TeacherApp", Dir + "\\TeacherApp.exe");

                }
                if (ProcessHelper.IsExistProcess("RalnebexScreenSender", Dir + "\\RalnebexScreenSender.exe") > 0)
                {
                    ProcessHelper.KillProcess("RalnebexScreenSender", Dir + "\\RalnebexScreenSender.exe");
                }
                // Update.exe is looked up one level above the app-<version> folder, not inside it.
                if (ProcessHelper.IsExistProcess("Update", Dir.Parent.FullName + "\\Update.exe") > 0)
                {
                    ProcessHelper.KillProcess("Update", Dir.Parent.FullName + "\\Update.exe");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            // Flush runs outside the try, so an error caught above is still written to the log.
            Logger.Flush();
        }

        internal static DirectoryInfo GetAppDirectory()
        {
            INIFile read = new INIFile("IniFile");
            string Version = read.IniReadValue("StartUp", "CurrentVersion");
            if (string.IsNullOrEmpty(Version))
            {
                Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            // A malformed version string throws here and is logged by Main's catch; nothing
            // is killed.
            return new Version(Version).GetDirectory();
        }
    }
}
