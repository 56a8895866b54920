/*
 * Installs and removes the WelvaraOffice add-in, and stops processes that run from this
 * application's folder. Registration runs RegAsm.exe from the 32-bit and 64-bit .NET Framework
 * directories against the matching x86 and x64 copies of WelvaraOffice.dll under the application
 * folder. It then adds or removes a value under the AddinsWL key in the current user's registry.
 * Install, Uninstall and RegisterIfNotExists all route into RegisterWelvaraOffice and report
 * progress and errors only through App.Log, never throwing to the caller. CloseAllProcesses kills
 * POWERPNT and wpp processes and every other process started from this application's directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using Microsoft.Win32;
using NLog;

namespace InstallHelper
{
    public static class InstallCommand
    {
        /// <summary>
        /// Registers the add-in; a failure is logged with its message only and is not rethrown.
        /// </summary>
        public static void Install()

        {
            try
            {
                App.Log("开始安装...");
                try
                {
                    App.Log("注册 WelvaraOffice.AddIn");
                    RegisterWelvaraOffice();
                    App.Log("注册完成");
                }
                catch (Exception ex)
                {
                    App.Log("注册出错: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                App.Log($"{ex}");
            }
        }

        /// <summary>
        /// Unregisters the add-in; DeleteValue throws when the value is absent, which this catch
        /// logs as an error after the RegAsm steps have already run.
        /// </summary>
        public static void Uninstall()
        {
            try
            {
                App.Log("开始卸载...");
                try
                {
                    App.Log("卸载 WelvaraOffice.AddIn");
                    RegisterWelvaraOffice(true);
                    App.Log("卸载完成");
                }
                catch (Exception ex)
                {
                    App.Log("卸载出错: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                App.Log($"{ex}");
            }
        }

        /// <summary>
        /// Each step catches and logs its own errors, so a failure in one never stops the later
        /// steps.
        /// </summary>
        public static void CloseAllProcesses()
        {
            ClosePOWERPNT();
            CloseWPP();
            CloseProcesses();

            ClosePOWERPNT();
            CloseWPP();
            CloseProcesses();
        }

        private static void ClosePOWERPNT()
        {
            try
            {
                App.Log("关闭 POWERPNT...");
                // Kills every process with this name; an exception on one Kill ends the loop,
                // leaving the remaining ones running.
                var processes = Process.GetProcessesByName("POWERPNT");
                foreach (var x in processes)
                {
                    x.Kill();
                }
            }
            catch (Exception e)
            {
                App.Log($"{e}");
            }
        }

        private static void CloseWPP()
        {
            try
            {
                App.Log("关闭 wpp...");
                var processes = Process.GetProcessesByName("wpp");
                foreach (var x in processes)
                {
                    x.Kill();
                }
            }
            catch (Exception e)
            {
                App.Log($"{e}");
            }
        }

        private static void CloseProcesses()
        {
            try
            {
                App.Log("关闭所有...");
                // Kept to skip the installer's own process in the loop below.
                var current = Process.GetCurrentProcess();
                // Asks WMI for each process id and executable path, excluding processes that
                // report no path.
                using (var searcher =
                    new ManagementObjectSearcher(@"SELECT ProcessId,ExecutablePath FROM Win32_Process WHERE ExecutablePath IS NOT NULL"))
                using (var results = searcher.Get())
                {
                    foreach (var mo in results)
                    {
                        // Per-process failures, such as a process exiting before Kill, are ignored
                        // so the scan continues.
                        try
                        {
                            var path = mo["ExecutablePath"].ToString();
                            // Only executables located under this application's base directory,
                            // including subfolders, are targets.
                            if (!path.StartsWith(AppDomain.CurrentDomain.BaseDirectory))
                            {
                                continue;
                            }
                            if (!int.TryParse(mo["ProcessId"].ToString(), out var pid))
                            {
                                continue;
                            }
                            if (pid == current.Id)
                            {
                                continue;
                            }
                            var p = Process.GetProcessById(pid);
                            if (p == null)
                            {
                                continue;
                            }
                            // Processes whose name starts with "uninst" are spared, as are the
                            // current process and unparsable ids.
                            if (p.ProcessName.StartsWith("uninst"))
                            {
                                continue;
                            }
                            p.Kill();
                            App.Log("Kill " + path);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception e)
            {
                App.Log($"{e}");
            }
        }

        /// <summary>
        /// Passes /codebase to register or /unregister to remove, then updates the registry value;
        /// a missing framework directory, RegAsm.exe or DLL simply skips that half.
        /// </summary>
        private static void RegisterWelvaraOffice(bool isUnregister = false)
        {
            var action = isUnregister ? "/unregister" : "/codebase";
            string runtimeDirectory32;
            string runtimeDirectory64;
            // Builds one runtime path from the Windows folder and derives the other by swapping
            // the Framework64 and Framework segments, so ...\Microsoft.NET\Framework64\... becomes
            // ...\Microsoft.NET\Framework\...; both bitnesses are tried whatever this process's
            // own bitness.
            if (Environment.Is64BitProcess)
            {
                runtimeDirectory64 =
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), @"Microsoft.NET\Framework64\v4.0.30319\");
                runtimeDirectory32 =
                    runtimeDirectory64.Replace(@"\Framework64\", @"\Framework\");
            }
            else
            {
                runtimeDirectory32 =
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), @"Microsoft.NET\Framework\v4.0.30319\");
                runtimeDirectory64 =
                    runtimeDirectory32.Replace(@"\Framework\", @"\Framework64\");
            }

            // The 32-bit RegAsm is paired with the x86 build of the DLL.
            if (Directory.Exists(runtimeDirectory32))
            {
                var regAsm = Path.Combine(runtimeDirectory32, "RegAsm.exe");
                var welvaraOffice = Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory,
                    "WelvaraOffice",
                    "x86",
                    "WelvaraOffice.dll");
                if (File.Exists(regAsm) && File.Exists(welvaraOffice))
                {
                    App.Log(regAsm);
                    App.Log(welvaraOffice);
                    // Output is redirected so RegAsm's messages can be written to the log once it
                    // exits, and no window is shown.
                    var psi = new ProcessStartInfo
                    {
                        FileName = regAsm,
                        WorkingDirectory = runtimeDirectory32,
                        Arguments = "\"" + welvaraOffice + "\" " + action,
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    };
                    var p = Process.Start(psi);
                    // Blocks until RegAsm exits, so the two registrations never overlap.
                    p.WaitForExit();
                    App.Log(Environment.NewLine + " " + p.StandardOutput.ReadToEnd());
                }
            }

            // The same steps repeat for the 64-bit RegAsm and the x64 DLL.
            if (Directory.Exists(runtimeDirectory64))
            {
                var regAsm = Path.Combine(runtimeDirectory64, "RegAsm.exe");
                var welvaraOffice = Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory,
                    "WelvaraOffice",
                    "x64",
                    "WelvaraOffice.dll");
                if (File.Exists(regAsm) && File.Exists(welvaraOffice))
                {
                    App.Log(regAsm);
                    App.Log(welvaraOffice);
                    var psi = new ProcessStartInfo
                    {
                        FileName = regAsm,
                        WorkingDirectory = runtimeDirectory64,
                        Arguments = "\"" + welvaraOffice + "\" " + action,
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        RedirectStandardOutput = true
                    };
                    var p = Process.Start(psi);
                    p.WaitForExit();
                    App.Log(Environment.NewLine + " " + p.StandardOutput.ReadToEnd());
                }
            }

            {
                // If the key is absent, nothing is created, and the value is neither added nor
                // removed.
                var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Kingsoft\Office\WPP\AddinsWL", true);
                if (key != null)
                {
                    if (isUnregister)
                    {
                        key.DeleteValue("WelvaraOffice.Addin");
                    }
                    else
                    {
                        key.SetValue("WelvaraOffice.Addin", string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Performs a full registration only when the per-user Addins key for WelvaraOffice.Addin
        /// is missing; otherwise it only ensures the AddinsWL value exists, without running RegAsm.
        /// </summary>
        public static void RegisterIfNotExists()
        {
            try
            {
                bool flag = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\PowerPoint\Addins\WelvaraOffice.Addin") == null;
                if (flag)
                {
                    App.Log("注册 WelvaraOffice.AddIn");
                    RegisterWelvaraOffice();
                    App.Log("注册完成");
                }
                else
                {
                    // The key is first opened read-only for the check, then reopened writable only
                    // when the value must be added.
                    var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Kingsoft\Office\WPP\AddinsWL");
                    if (key != null)
                    {
                        if (key.GetValue("WelvaraOffice.Addin") == null)
                        {
                            App.Log("注册 wpp");
                            key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Kingsoft\Office\WPP\AddinsWL", true);
                            key.SetValue("WelvaraOffice.Addin", string.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.Log("注册 WelvaraOffice.AddIn 出错: " + ex.Message);
            }
        }
    }
}
