/*
 * Finds, starts, activates and ends the whiteboard editor and its companion programs. Running
 * processes are matched by name and main module path, and by command line where asked, which is
 * read through WMI. Matches are brought forward through NativeMethods, and minimised windows are
 * restored. The editor path always comes from GetWb3exe, which throws when the executable is not
 * beside the app. One lesson recorder process is kept in a static field that StartLessonRecord,
 * UpdateLessonRecordLocation and StopLessonRecord share. Many methods log or swallow errors
 * instead of throwing.
 */
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Ralnebex.GroupDiscussion.Utils;

namespace Cynebex.Data
{
    public static class ProcessHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetLogger("ProcessHelper");

        /// <summary>
        /// Checks if a process with specified local id is already running.
        /// </summary>
        /// <param name="localId">local id of process to be checked.</param>
        /// <returns>True if a process with specified local id is already running, else False.</returns>
        public static bool ExistsBoard3(string localId = null, string zipFileName = null, bool containsCurrentProcess=false)
        {
            // Throws when the editor executable is missing, so callers get an exception rather
            // than false.
            var exeFileInfo = GetWb3exe();

            List<Process> list = null;
            // localId is used when it is not null; zipFileName is used only otherwise. The chosen
            // text must appear, case-sensitively, somewhere in the process's command line.
            if (!string.IsNullOrEmpty(localId) || !string.IsNullOrEmpty(zipFileName))
            {
                list = GetProcessList(Config.ProcessName, exeFileInfo.FullName, null, localId ?? zipFileName);
            }
            else
            {
                list = GetProcessList(Config.ProcessName, exeFileInfo.FullName, null, null);
            }

            if (list == null || list.Count == 0)
            {
                return false;
            }
            else
            {
                var p = Process.GetCurrentProcess();
                // When the only match is this process, containsCurrentProcess decides the result.
                // False reports no other instance. True falls through and returns true without
                // activating anything, because the loop skips this process.
                if (list.Count == 1 && list[0].Id == p.Id)
                {
                    //只有一个进程，并且就是自己
                    if (!containsCurrentProcess)
                    {
                        return false;
                    }
                }

                foreach (Process process in list)
                {
                    if (process.Id == p.Id) continue;

                    // Brings each other instance forward and restores it only if its placement
                    // reports minimised, so maximised windows keep their state.
                    NativeMethods.SetForegroundWindow(process.MainWindowHandle);
                    var placement = new NativeMethods.WINDOWPLACEMENT();
                    NativeMethods.GetWindowPlacement(process.MainWindowHandle, ref placement);
                    if (placement.showCmd == NativeMethods.SW_SHOWMINIMIZED)
                    {
                        NativeMethods.ShowWindow(process.MainWindowHandle, NativeMethods.SW_RESTORE);
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// When always is false, nothing is launched if ExistsBoard3 finds an editor instance other
        /// than this process, and ExistsBoard3 also brings that instance to the front.
        /// </summary>
        public static void StartBoard3(bool always=false, string arguments=null)
        {
            var exeFileInfo = GetWb3exe();
            if (!always)
            {
                if (ExistsBoard3())
                {
                    return;
                }
            }

            Process.Start(exeFileInfo.FullName, arguments);
        }

        public static void StartEmptyBoard3()
        {
            try
            {
                // Matches only instances whose whole command line equals, ignoring case, the
                // quoted editor path followed by one space. For C:\App\WhiteBoarderEditor.exe,
                // that is "C:\App\WhiteBoarderEditor.exe" plus a space. A new editor starts when
                // none match; otherwise every match is activated. Errors, including a missing
                // executable, are logged.
                var exeFileInfo = GetWb3exe();

                //创建新board命令，此命令常用于网盘打开白板
                var list = GetProcessList(Config.ProcessName, exeFileInfo.FullName, $"\"{exeFileInfo.FullName}\" ", null);
                if (list.Count == 0)
                {
                    Process.Start(exeFileInfo.FullName);
                }
                else
                {
                    foreach (var process in list)
                    {
                        NativeMethods.SetForegroundWindow(process.MainWindowHandle);
                        var placement = new NativeMethods.WINDOWPLACEMENT();
                        NativeMethods.GetWindowPlacement(process.MainWindowHandle, ref placement);
                        if (placement.showCmd == NativeMethods.SW_SHOWMINIMIZED)
                        {
                            NativeMethods.ShowWindow(process.MainWindowHandle, NativeMethods.SW_RESTORE);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "启动白板3出错");
            }
        }

        /// <summary>
        /// Starts a Ralnebex process with the specified local id.
        /// </summary>
        /// <param name="localId">local id of process to be started.</param>
        /// <param name="name">Name passed to the process which is to be started.</param>
        public static void StartBoard3(string localId, string name, bool closeAfterStart = false, bool minimizeAfterStart = false)
        {
            // Unlike the other StartBoard3 overload, this one always starts a new process and
            // never checks for running instances.
            var exeFileInfo = GetWb3exe();
            var currentProcessId = Process.GetCurrentProcess().Id;

            // localId "abc" sent from process 1234 gives --localId="abc" --parentId="1234". A name
            // adds --name= holding at most its first 50 characters, and the two flags add the bare
            // --close and --minimize switches.
            var args = $"{Config.LocalIdCommandLineArgsName}=\"{localId}\" {Config.ParentProcessIdCommandLineArgsName}=\"{currentProcessId}\"";
            if (!string.IsNullOrEmpty(name))
            {
                args += $" {Config.NameCommandLineArgsName}=\"{new string(name.Take(50).ToArray())}\"";

            }
            if (closeAfterStart)
            {
                args += $" {Config.ParentCloseCommandLineArgsName}";
            }
            if (minimizeAfterStart)
            {
                args += $" {Config.ParentMinimizeCommandLineArgsName}";
            }

            Process.Start(exeFileInfo.FullName, args);
        }

        public static void StartNetDisk()
        {
            // The net disk program is expected in the install folder; a missing file is logged and
            // nothing is started.
            string exePath=AppDomain.CurrentDomain.BaseDirectory + "RalnebexWhiteBoardNetDisk.exe";
            try
            {
                if (!File.Exists(exePath))
                {
                    logger.Error("网盘程序不存在: " + exePath);
                    return;
                }

                Process.Start(exePath);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "启动网盘出错");
            }
        }

        private const string WriteBoardEXE = "WriteBoard.exe";
        /// <summary>
        /// Looks for the camera program beside the WriteBoard.exe that GetInstalledBoard2Path
        /// finds. createdProcess is set only when a new process is launched. The not-installed,
        /// not-found and error paths also show a message box.
        /// </summary>
        private static void StartInstalledCamera(out Process createdProcess)
        {
            createdProcess = null;

            try
            {
                var exePath = GetInstalledBoard2Path();
                if (string.IsNullOrEmpty(exePath))
                {
                    System.Windows.Forms.MessageBox.Show("未检测到 YiouBoard 程序，请先安装");
                    return;
                }

                //CameraViewer
                var handle = NativeMethods.FindWindow(null, "YiouCameraViewer");
                // The windows are found by exact title, CameraViewer before JCamera, and an open
                // one is switched to instead of starting another copy.
                if (handle != IntPtr.Zero)
                {
                    NativeMethods.SwitchToThisWindow(handle, true);
                    return;
                }

                //JCamera
                handle = NativeMethods.FindWindow(null, "YiouJCamera");
                if (handle != IntPtr.Zero)
                {
                    NativeMethods.SwitchToThisWindow(handle, true);
                    return;
                }

                //启动视频展台程序，若不存在则提示先安装
                var yiouBoardDir = Path.GetDirectoryName(exePath);
                // CameraViewer is preferred, and JCamera in a sibling folder is the fallback; both
                // are under the folder that contains WriteBoard.exe.
                var exeFilename = Path.Combine(yiouBoardDir, "CameraViewer", "CameraViewer.exe");
                if (!File.Exists(exeFilename))
                {
                    exeFilename = Path.Combine(yiouBoardDir, "JCamera", "JCamera.exe");
                    if (!File.Exists(exeFilename))
                    {
                        System.Windows.Forms.MessageBox.Show("未检测到视频展台程序，请先安装");
                        return;
                    }
                }

                createdProcess = Process.Start(exeFilename);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "StartInstalledCamera");
                System.Windows.Forms.MessageBox.Show("启动视频展台程序失败");
            }
        }

        /// <summary>
        /// 获取优播板2路径
        /// </summary>
        /// <returns></returns>
        private static string GetInstalledBoard2Path()
        {
            // Each subkey name under HKEY_CLASSES_ROOT\.yowbf is opened again as a top-level key,
            // and the default value of its shell\open\command is searched for WriteBoard.exe. The
            // candidate path is the text before that name, with leading quotes trimmed, plus the
            // name, so "C:\Board\WriteBoard.exe" "%1" gives C:\Board\WriteBoard.exe. The first
            // candidate that exists wins; null means none did.
            var rk = Registry.ClassesRoot.OpenSubKey(".yowbf");
            if (rk == null) return null;
            var arr = rk.GetSubKeyNames();
            foreach (var key in arr)
            {
                rk = Registry.ClassesRoot.OpenSubKey(key);
                if (rk == null)
                    continue;
                rk = rk.OpenSubKey(@"shell\open\command");
                if (rk == null)
                    continue;
                var obj = rk.GetValue(string.Empty);
                if (obj == null)
                    continue;
                var commandLine = obj.ToString();
                var index = commandLine.IndexOf(WriteBoardEXE);
                if (index == -1)
                    continue;
                commandLine = commandLine.Substring(0, index).TrimStart('"') + WriteBoardEXE;
                if (File.Exists(commandLine))
                {
                    return commandLine;
                }
            }

            return null;
        }

        /// <summary>
        /// 启动视频展台程序
        /// </summary>
        public static Process StartYiouCamera()
        {
            // Returns null whenever no new process was launched, including when an open camera
            // window was only activated.
            Process createdProcess = null;
            StartInstalledCamera(out createdProcess);

            return createdProcess;
        }

        /// <summary>
        /// Gets a running process with specified name and path.
        /// </summary>
        /// <param name="processName">Name of the process to be searched.</param>
        /// <param name="path">Path of the process to be searched.</param>
        /// <param name="commandLine"></param>
        /// <returns>Running process with specified name and path. If target process was not found, null is returned.</returns>
        public static Process GetProcess(string processName, string path, string commandLine = null)
        {
            // Returns the first process whose name and main module path equal the arguments,
            // ignoring case. A non-empty commandLine must also equal the whole WMI command line.
            // Processes whose main module cannot be read throw inside the loop and are logged and
            // skipped.
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    //有些系统中，加载特定的一些进程时可能会出现进程名相同
                    if (!process.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (!process.MainModule.FileName.Equals(path, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (!string.IsNullOrEmpty(commandLine))
                    {
                        var commandLine1 = GetCommandLineArgs(process.Id);
                        if (!commandLine.Equals(commandLine1, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }

                    return process;
                }
                catch (Exception ex)
                {
                    logger.Error("GetProcess fail: " + ex.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null, not an empty array, when the lookup throws.
        /// </summary>
        public static Process[] GetProcessList(string processName)
        {
            try
            {
                return Process.GetProcessesByName(processName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same filters as GetProcess but collects every match. commandLine must equal the
        /// whole command line ignoring case, while commandLineArg only has to occur within it,
        /// case-sensitively. Each of the two filters runs its own WMI query.
        /// </summary>
        public static List<Process> GetProcessList(string processName, string path, string commandLine=null, string commandLineArg = null)
        {
            var list = new List<Process>();

            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    //有些系统中，加载特定的一些进程时可能会出现进程名相同
                    if (!process.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (!process.MainModule.FileName.Equals(path, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (!string.IsNullOrEmpty(commandLine))
                    {
                        var commandLine1 = GetCommandLineArgs(process.Id);
                        if (!commandLine.Equals(commandLine1, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }
                    if (!string.IsNullOrEmpty(commandLineArg))
                    {
                        var commandLine1 = GetCommandLineArgs(process.Id);
                        if (!commandLine1.Contains(commandLineArg))
                        {
                            continue;
                        }
                    }
                    list.Add(process);
                }
                catch (Exception ex)
                {
                    logger.Error("GetProcess fail: " + ex.Message);
                }
            }
            return list;
        }

        private static string GetCommandLineArgs(int processId)
        {
            // Returns an empty string when the process is not found or reports no command line, so
            // callers can use string methods on the result.
            using (var searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + processId))
            {
                using (var managementObjects = searcher.Get())
                {
                    var managementObject = managementObjects.Cast<ManagementBaseObject>().SingleOrDefault();
                    return managementObject?["CommandLine"]?.ToString() ?? "";
                }
            }
        }

        public static void Activate(Process process)
        {
            // A null process is ignored, and window errors are logged rather than thrown.
            if (process == null) return;
            try
            {
                NativeMethods.SetForegroundWindow(process.MainWindowHandle);
                var placement = new NativeMethods.WINDOWPLACEMENT();
                NativeMethods.GetWindowPlacement(process.MainWindowHandle, ref placement);
                if (placement.showCmd == NativeMethods.SW_SHOWMINIMIZED)
                {
                    NativeMethods.ShowWindow(process.MainWindowHandle, NativeMethods.SW_RESTORE);
                }
            }
            catch (Exception ex)
            {
                logger.Error("激活进程出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 启动7z文件解压进程
        /// </summary>
        /// <param name="exePath">7z程序路径</param>
        /// <param name="exeArgs">启动参数</param>
        public static bool Start7zProcess(string exePath, string exeArgs)
        {
            // Both flags are fixed here, so the process always runs hidden, and isBack turns false
            // only on timeout.
            bool isHideWindows = true;
            bool isBack = true;
            Process pro7z = new Process();
            pro7z.StartInfo.FileName = exePath;
            pro7z.StartInfo.Arguments = exeArgs;
            if (isHideWindows) //如果要隐藏当前窗口
            {
                pro7z.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                pro7z.StartInfo.CreateNoWindow = true;
            }
            else//如果要显示话新开窗口
            {
                pro7z.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                pro7z.StartInfo.CreateNoWindow = false;
            }
            pro7z.Start();
            int i = 1;
            // Each pass waits up to one second. The counter reaches 50 on the 49th pass, about 49
            // seconds after start, and the process is then killed, so false is returned. A process
            // that ends earlier leaves the loop with true.
            while (!pro7z.HasExited)
            {
                i = i + 1;
                pro7z.WaitForExit(1000); //此行很重要
                if (i == 50)
                {
                    pro7z.Kill();
                    isBack = false;
                }
            }
            pro7z.Close();
            pro7z.Dispose();
            return isBack;
        }

        /// <summary>
        /// 白板路径
        /// </summary>
        /// <returns></returns>
        private static FileInfo GetWb3exe()
        {
            // The editor must sit in this application's base directory; callers get an exception,
            // not null, when it is absent.
            var fi = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WhiteBoarderEditor.exe"));
            if (!fi.Exists) throw new Exception("找不到白板程序");
            return fi;
        }

        /// <summary>
        /// 启动后台服务进程
        /// </summary>
        /// <param name="exePath">进程的文件路径</param>
        /// <returns></returns>
        public static bool StartServices(string exePath)
        {
            // Kills an already running process with the same file name (without extension) before
            // launching a hidden new one. Returns false only when the file is missing; a failed
            // launch throws.
            if (!File.Exists(exePath)) return false;
            if (IsExistProcess(Path.GetFileNameWithoutExtension(exePath))) KillProcess(Path.GetFileNameWithoutExtension(exePath));
            bool isBack = true;
            Process process = new Process();
            process.StartInfo.FileName = exePath;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            return isBack;
        }

        /// <summary>
        /// 杀死特定应用程序
        /// </summary>
        /// <param name="processname">要杀死的程序名</param>
        private static void KillProcess(string processname)//杀死特定应用程序
        {
            // Matches the name exactly and with case, then kills only the first match and returns.
            // Errors only go to the debug output.
            System.Diagnostics.Process[] thisproc = System.Diagnostics.Process.GetProcesses();
            try
            {
                foreach (Process p in thisproc)
                {
                    if (p.ProcessName == processname)
                    {
                        p.Kill();
                        return;
                    }
                }
            }
            catch (System.Exception exc)
            {
                Debug.Print(exc.Message + exc.StackTrace);
            }
        }

        private static bool IsExistProcess(string processName)
        {
            // Compares with culture-aware, case-sensitive CompareTo against names without
            // extension, so "Service" does not match "service".
            Process[] processes = Process.GetProcesses(); //获取当前正在运行的所有进程
            foreach (Process p in processes)
            {
                //判断某个进程是否存在，processName为不带扩展名的进程名
                if (p.ProcessName.CompareTo(processName) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 激活进程
        /// </summary>
        /// <param name="processId"></param>
        /// <returns></returns>
        public static bool Activate(int processId)
        {
            // GetProcessById throws for an id with no running process, which the catch turns into
            // false; a process without a main window also gives false. This overload uses
            // SwitchToThisWindow instead of the foreground-and-restore steps of the Process
            // overload.
            try
            {
                Process process = Process.GetProcessById(processId);
                if (process != null && process.MainWindowHandle != IntPtr.Zero)
                {
                    NativeMethods.SwitchToThisWindow(process.MainWindowHandle, true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"激活进程 {processId} 出错");
            }

            return false;
        }

        public static void CloseOthers(string[] args)
        {
            try
            {
                var p = Process.GetCurrentProcess();
                // Lists, through WMI, the other processes that have this module's file name.
                // Copies from other folders are removed by the path check below.
                var searchQuery = $"SELECT ProcessId,CommandLine FROM Win32_Process WHERE Name = '{p.MainModule.ModuleName}' AND ProcessId != {p.Id}";
                var processPath = p.MainModule.FileName;
                using (var searcher = new ManagementObjectSearcher(searchQuery))
                {
                    using (ManagementObjectCollection managementObjects = searcher.Get())
                    {
                        foreach (ManagementObject managementObject in managementObjects)
                        {
                            // Only command lines that start with this executable's full path in
                            // quotes are kept.
                            var commandLine = managementObject["CommandLine"].ToString();
                            if (!commandLine.StartsWith("\"" + processPath + "\""))
                            {
                                //path为空，通常是用户没有管理员权限
                                continue;
                            }

                            //后面是对文件的命令
                            var matched = true;
                            // Every arg must occur, case-sensitively, at or after position
                            // processPath.Length in the command line. An empty args array
                            // therefore matches, and kills, every other copy started from this
                            // path.
                            foreach (var x in args)
                            {
                                var index = commandLine.IndexOf(x, processPath.Length);
                                if (index == -1)
                                {
                                    matched = false;
                                    break;
                                }
                            }
                            if (!matched)
                            {
                                continue;
                            }

                            // An exception here leaves through the outer catch, which logs it, and
                            // later matches are not visited.
                            var other = Process.GetProcessById(int.Parse(managementObject["ProcessId"].ToString()));
                            other.Kill();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Matches other processes by this process's name only, not by path or command line. Each
        /// one is asked to close its main window and then killed at once. The first exception ends
        /// the loop and is swallowed.
        /// </summary>
        public static void CloseOthers()
        {
            try
            {
                var p = Process.GetCurrentProcess();
                Process[] processes = Process.GetProcessesByName(p.ProcessName);//获取指定的进程名  
                foreach (Process process in processes)//遍历有相同名字运行的进程    
                {
                    if (process.Id == p.Id)
                    {
                        continue;
                    }

                    process.CloseMainWindow();
                    process.Kill();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// This includes the current process, which is killed after the others.
        /// </summary>
        public static void CloseAll()
        {
            try
            {
                var p = Process.GetCurrentProcess();
                var processes = Process.GetProcessesByName(p.ProcessName);//获取指定的进程名  
                foreach (var process in processes)//遍历有相同名字运行的进程    
                {
                    if (process.Id == p.Id)
                    {
                        continue;
                    }

                    process.CloseMainWindow();
                    process.Kill();
                }

                // The current process comes last because killing it ends this method; an earlier
                // exception skips this step, so the caller keeps running.
                p.CloseMainWindow();
                p.Kill();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 关闭指定可执行程序路径下的进程
        /// </summary>
        /// <param name="fileNames"></param>
        public static void CloseProcessInExecutablePath(params string[] fileNames)
        {
            try
            {
                var p = Process.GetCurrentProcess();
                // Asks WMI for every process with a known executable path and kills, apart from
                // this process, those whose path starts with this application's base directory and
                // ends, ignoring case, with one of fileNames. Each process has its own try, so one
                // failure does not stop the rest. Empty fileNames kills nothing.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessId,ExecutablePath FROM Win32_Process WHERE ExecutablePath IS NOT NULL"))
                {
                    using (ManagementObjectCollection managementObjects = searcher.Get())
                    {
                        foreach (ManagementObject managementObject in managementObjects)
                        {
                            try
                            {
                                var executablePath = managementObject["ExecutablePath"].ToString();
                                if (!executablePath.StartsWith(AppDomain.CurrentDomain.BaseDirectory))
                                {
                                    continue;
                                }

                                int processId;
                                if (!int.TryParse(managementObject["ProcessId"].ToString(), out processId))
                                {
                                    continue;
                                }
                                //获取这个进程
                                if (processId == p.Id)
                                {
                                    continue;
                                }

                                var process = Process.GetProcessById(processId);
                                if (process == null)
                                {
                                    continue;
                                }

                                if (fileNames.Any(x => executablePath.EndsWith(x, StringComparison.OrdinalIgnoreCase)))
                                {
                                    process.Kill();
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Checks by process name only, not by path. Returns true when any editor or net disk
        /// process has a main window handle, and false otherwise or on error.
        /// </summary>
        public static bool ExistingProcessInExecutablePath()
        {
            try
            {
                foreach (var process in Process.GetProcessesByName(Config.ProcessName))
                {
                    if (process.MainWindowHandle != IntPtr.Zero)
                    {
                        return true;
                    }
                }

                foreach (var process in Process.GetProcessesByName("RalnebexWhiteBoardNetDisk"))
                {
                    if (process.MainWindowHandle != IntPtr.Zero)
                    {
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Does nothing when the file is missing. UseShellExecute is false because CreateNoWindow
        /// takes effect only then, and the working directory is the program's own folder.
        /// </summary>
        public static void StartNoWindowProcess(string path, string arguments = "")
        {
            if (!File.Exists(path))
            {
                return;
            }

            var processStart = new ProcessStartInfo
            {
                WorkingDirectory = Path.GetDirectoryName(path),
                FileName = path,
                Arguments = arguments,
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };
            var process = new Process { StartInfo = processStart };
            process.Start();
        }

        /// <summary>
        /// Returns null when the file is missing; otherwise returns the started Process, with its
        /// own folder as working directory. Start exceptions reach the caller.
        /// </summary>
        public static Process StartProcess(string path, string arguments = "")
        {
            Log.Info($"启动进程: {path} {arguments}");

            if (!File.Exists(path))
            {
                Log.Error("进程文件不存在");
                return null;
            }
            var processStart = new ProcessStartInfo
            {
                WorkingDirectory = Path.GetDirectoryName(path),
                FileName = path,
                Arguments = arguments
            };
            var process = new Process { StartInfo = processStart };
            process.Start();
            return process;
        }

        public static void StartYiouRecord()
        {
            // YiouRecord.exe in the YiouCapture folder of the install directory; if it is missing,
            // StartProcess only logs it.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "YiouCapture\\YiouRecord.exe");
            StartProcess(path);
        }

        /// <summary>
        /// Keeps at most one recorder: a stored process that has not exited ends the call early.
        /// The folder of savePath is created before launch.
        /// </summary>
        public static void StartLessonRecord(string deviceName, string savePath,double left, double top)
        {
            if (_lessonRecordProcess != null && !_lessonRecordProcess.HasExited)
            {
                Log.Info($"录课进程已存在");
                return;
            }
            //检查目录是否存在
            var fileInfo = new FileInfo(savePath);
            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "YiouCapture\\LessonRecord.exe");
            var args = $"--screen=\"{deviceName}\" --path=\"{savePath}";
            var proc = StartProcess(path, args);
            if (proc == null)
            {
                Log.Error("启动录课进程失败");
                return;
            }
            // Blocks until the recorder is idle waiting for input, so the HasExited check below
            // catches a recorder that quit during startup.
            proc.WaitForInputIdle();
            if (proc.HasExited)
            {
                Log.Error($"进程已终止：{proc.ExitCode}");
                return;
            }

            _lessonRecordProcess = proc;
            // The position is sent only after the field is set, because UpdateLessonRecordLocation
            // reads the field.
            UpdateLessonRecordLocation(left, top);
        }

        public static void UpdateLessonRecordLocation(double left, double top)
        {
            if (_lessonRecordProcess!=null && !_lessonRecordProcess.HasExited)
            {
                Log.Info($"更新录课窗口位置: {left},{top}");
                // Writes "left,top" through MemoryShare, created with a fixed name and 1024 as its
                // size, with each coordinate cut to an int: 120.7 and 45.2 become "120,45".
                // Nothing is written when no recorder is running.
                var memoryShare = MemoryShare.Create("2253C595", 1024);
                memoryShare.Write($"{(int)left},{(int)top}");
            }
        }

        public static void StopLessonRecord()
        {
            try
            {
                // Asks the recorder to close its window, then kills it without waiting. If that
                // throws, a second Kill is tried and its error ignored. The field is not cleared;
                // the HasExited checks elsewhere treat an ended process as absent.
                if (_lessonRecordProcess != null && !_lessonRecordProcess.HasExited)
                {
                    Log.Info("停止录课");
                    _lessonRecordProcess.CloseMainWindow();
                    _lessonRecordProcess.Kill();
                }
            }
            catch (Exception ex)
            {
                Log.Error("停止录课出错："+ex.Message);
                try
                {
                    _lessonRecordProcess?.Kill();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// The recorder process that StartLessonRecord, UpdateLessonRecordLocation and
        /// StopLessonRecord share; it stays null until a recorder survives startup.
        /// </summary>
        private static Process _lessonRecordProcess = null;
    }
}
