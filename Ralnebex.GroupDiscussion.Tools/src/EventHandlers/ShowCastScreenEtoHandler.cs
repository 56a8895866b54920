/*
 * Opens the screen-casting program when a cast event arrives. On the UI dispatcher it finds an
 * install folder in the registry, first from three vendor keys and then from the Windows Uninstall
 * list, and looks for RalnebexLink.exe in that folder. If the folder or the exe is missing, it
 * shows a warning dialog owned by the event's window. Otherwise it searches running processes by
 * both name and full executable path, and either brings a match to the front or starts a new
 * process. Errors are logged at each level rather than thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Win32;
using Ralnebex.GroupDiscussion.Models;
using Ralnebex.GroupDiscussion.Views;
using Application = System.Windows.Application;

namespace Ralnebex.GroupDiscussion.EventHandlers
{
    public class ShowCastScreenEtoHandler : ILocalEventHandler<ShowCastScreenEto>
    {
        /// <summary>
        /// Native call that brings an already running instance's main window to the front.
        /// </summary>
        [DllImport("USER32.DLL")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        public void HandleEvent(ShowCastScreenEto eventData)
        {
            // The work is queued on the UI thread because it may create and show MessageBoxWarn
            // dialogs.
            DispatcherHelper.RunAsync(() =>
            {
                try
                {
                    string ralnebexLinkPath = GetRalnebexLinkPath();

                    // Directory.Exists returns false for null, so a failed registry lookup ends in
                    // the warning branch.
                    if (Directory.Exists(ralnebexLinkPath))
                    {
                        var ralnebexLinkExe = Path.Combine(ralnebexLinkPath, "RalnebexLink.exe");

                        if (File.Exists(ralnebexLinkExe))
                        {
                            StartRalnebexLink(ralnebexLinkExe);
                        }
                        else
                        {
                            var messageBox = new MessageBoxWarn("投屏程序未安装",eventData.OwnerWindow);
                            messageBox.ShowDialog();
                        }
                    }
                    else
                    {
                        var messageBox = new MessageBoxWarn("投屏程序未安装", eventData.OwnerWindow);
                        messageBox.ShowDialog();
                    }
                }
                catch(Exception ex)
                {
                    Logger.Error(ex);
                }
            });
        }

        /// <summary>
        /// Returns the install folder, or null when no registry entry yields one or when an error
        /// is logged. The three vendor subkeys are tried in a fixed order, and only the first that
        /// exists is read.
        /// </summary>
        private string GetRalnebexLinkPath()
        {
            try
            {

                // Opening the view that matches the OS bitness makes a 32-bit process on 64-bit
                // Windows read the 64-bit hive instead of the redirected one.
                var registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                var hkm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
                var key = hkm.OpenSubKey("SOFTWARE\\RalnebexLink\\RalnebexLink");
                if (key == null)
                {
                    key = hkm.OpenSubKey("SOFTWARE\\drarenor\\RalnebexLink");
                    if (key == null)
                    {
                        key = hkm.OpenSubKey("SOFTWARE\\eldevo\\RalnebexLink");
                    }
                }
                // A vendor key that exists but has no Path value does not end the search; lookup
                // falls through to the Uninstall list.
                if (key != null)
                {
                    var path = key.GetValue("Path");
                    if (path != null)
                    {
                        return path.ToString();
                    }
                }
                // Uninstall entries are matched by a case-sensitive name prefix, and their
                // InstallLocation value is used.
                var key2 = hkm.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
                foreach (var subkeyname in key2.GetSubKeyNames())
                {
                    if (subkeyname.StartsWith("RalnebexLink"))
                    {
                        var path = key2.OpenSubKey(subkeyname).GetValue("InstallLocation");
                        if (path != null)
                        {
                            return path.ToString();
                        }
                        // Only the first Uninstall entry whose name starts with RalnebexLink is
                        // checked; if it has no InstallLocation the search stops.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// The process name comes from the file name: a path ending in RalnebexLink.exe gives
        /// RalnebexLink.
        /// </summary>
        private void StartRalnebexLink(string path)
        {
            try
            {
                var processName = Path.GetFileNameWithoutExtension(path);

                var process = GetProcess(processName, path);
                if (process == null)
                {
                    // Starts the program with empty arguments, since no running copy from this
                    // exact path was found.
                    StartNewProcess(path, "");
                }
                else
                {
                    // A running copy from the same path is activated instead of being started a
                    // second time.
                    SetForegroundWindow(process.MainWindowHandle);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// 启动应用程序
        /// </summary>
        /// <param name="path">程序路径</param>
        /// <param name="ver">启动参数</param>
        private Process StartNewProcess(string path, string ver)
        {
            // Returns the started process, or null after logging when the start fails.
            try
            {

                // The working directory is the exe's own folder, so relative paths the program
                // uses resolve next to it.
                var process = Process.Start(new ProcessStartInfo
                {
                    FileName = path,
                    Arguments = ver,
                    WorkingDirectory = Path.GetDirectoryName(path),//设置工作目录
                });
                process.EnableRaisingEvents = true;//可以触发事件
                return process;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return null;

        }

        /// <summary>
        /// 获取process
        /// </summary>
        Process GetProcess(string processName, string path)
        {
            // A process is matched only when both its name and its main module's full path agree,
            // so a same-named program from another folder is not activated. Reading MainModule can
            // throw for some processes; that error is logged and the loop moves to the next
            // candidate.
            var processes = Process.GetProcesses();

            foreach (var process in processes.Where(p => p.ProcessName.CompareTo(processName) == 0))
            {
                try
                {
                    if (process.MainModule.FileName == path)
                    {
                        return process;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            return null;
        }

    }
}
