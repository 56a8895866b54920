/*
 * Finds and ends processes by comparing each candidate's main module path with an expected path.
 * Close, Exists and GetPath narrow the candidates by process name and compare paths without regard
 * to case. IsExistProcess and KillProcess scan every process and match both name and path exactly;
 * Program uses them together, counting first and then killing. A process whose main module cannot
 * be read is skipped instead of ending the scan.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace TeacherStart
{
    internal static class ProcessHelper
    {
        public static bool Close(string path)
        {
            // The process name comes from the path; for example, C:\x\TeacherApp.exe is searched
            // for as "TeacherApp".
            foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(path)))
            {
                string fileName;
                try
                {
                    fileName = process.MainModule.FileName;
                }
                catch (Exception)
                {
                    continue;
                }
                if (fileName.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Info($"Kill {path}");
                    process.Kill();
                    // Only the first matching process is killed; other processes running the same
                    // file keep running.
                    return true;
                }
            }
            return false;
        }

        public static bool Exists(string path)
        {
            foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(path)))
            {
                try
                {
                    if (process.MainModule.FileName.Equals(path, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        public static string GetPath(string baseDir, string processName)
        {
            foreach (var process in Process.GetProcessesByName(processName))
            {
                try
                {
                    if (process.MainModule.FileName.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        // Returns the path of the first process whose module path begins with
                        // baseDir, or null if none does.
                        return process.MainModule.FileName;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        public static int IsExistProcess(string processName,string path)
        {
            // The result is a count of matches; callers only test whether it is greater than zero.
            int num = 0;
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                // ProcessName has no ".exe" extension, so processName must be passed without one
                // to match.
                if (process.ProcessName.CompareTo(processName) == 0)
                {
                    try
                    {
                        if (process.MainModule.FileName.CompareTo(path) == 0)
                        {
                            num++;
                        }
                    }
                    catch (Exception) { }
                }
            }
            return num;
        }

        //杀死进程
        public static void KillProcess(string processname,string path)
        {
            Process[] processes = Process.GetProcesses();
            // An exception on one process is logged and the scan goes on with the next.
            foreach (Process process in processes)
            {
                try
                {
                    // The && short-circuits, so MainModule is only read for processes whose name
                    // matches, and only those can throw here.
                    if (process.ProcessName == processname && process.MainModule.FileName == path)
                    {
                        process.Kill();
                        // Returns after the first kill, so at most one matching process is ended
                        // per call.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("杀死进程出错：" + ex.Message+" 进程："+processname+ex.StackTrace);
                }
            }
        }
    }
}
