/*
 * Controls an external Blackboard.exe child process. Start replaces any running copy and launches
 * it with handle arguments. Commands go to it as 4-byte integers at offset 0 of a named shared
 * memory block, and a background thread polls offset 8 of the same block for notifications, which
 * it turns into visibility events. Exit sends the exit command before stopping the process, and
 * clearing _thread ends the polling loop.
 */
using Ralnebex.GroupDiscussion.Blackboard;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Ralnebex.GroupDiscussion.Utils
{
    public static class BlackboardHelper
    {
        private static Process _process;
        private static readonly ILogger _logger = Logger.GetLogger();
        /// <summary>
        /// Current receive thread. Null means none is running, and it also tells a running loop to
        /// stop.
        /// </summary>
        private static Thread _thread;
        public static event EventHandler<bool> AnnotationIsVisibleChanged;
        public static event EventHandler<bool> BlackboardIsVisibleChanged;

        internal static void Start(int? parentHandle = null, int? right = null)
        {
            // Null arguments become 0, so Start() passes "--handle=0 --right=0" and Start(1234,
            // 200) passes "--handle=1234 --right=200".
            StartProcess($"--handle={parentHandle ?? 0} --right={right ?? 0}");
        }

        internal static void ShowAnnotation()
        {
            SendMessage(MemoryShareMessageTypes.ShowAnnotation);
        }

        internal static void HideAnnotation()
        {
            SendMessage(MemoryShareMessageTypes.HideAnnotation);
        }

        internal static void ShowBlackboard()
        {
            SendMessage(MemoryShareMessageTypes.ShowBlackboard);
        }

        internal static void HideBlackboard()
        {
            SendMessage(MemoryShareMessageTypes.HideBlackboard);
        }

        internal static void Exit()
        {
            // The exit command goes first so the child can leave on its own during StopProcess's
            // one-second wait.
            SendMessage(MemoryShareMessageTypes.Exit);
            StopProcess();
        }

        #region private

        private static void StartProcess(string arguments)
        {
            try
            {
                // Any process named Blackboard, including one not started here, is killed before
                // launching.
                if (IsExistProcess("Blackboard.exe".Replace(".exe", "")))
                {
                    KillProcess("Blackboard.exe".Replace(".exe", ""));
                }
                var name = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Blackboard\\Blackboard.exe");
                if (!File.Exists(name))
                {
                    _logger.Error("黑板程序不存在：" + name);
                    return;
                }
                // Returns early while the process started here is still running; a null or exited
                // process falls through to a new launch. These early returns also skip
                // StartReceiveMessage.
                if (!_process?.HasExited ?? false)
                {
                    return;
                }
                var process = new Process();
                process.StartInfo.FileName = name;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.WorkingDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                process.Start();
                _process = process;
            }
            catch (Exception e)
            {
                _logger.Error("打开进程出错：" + e.Message);
            }
            // Also reached after an exception; StartReceiveMessage does nothing if a receive
            // thread is already set.
            StartReceiveMessage();
        }

        private static void StopProcess()
        {
            try
            {
                // Only a started, still-running process is waited on. It gets 1000 ms to exit
                // before CloseMainWindow and Kill are tried.
                if (!_process?.HasExited ?? false)
                {
                    if (!_process.WaitForExit(1000))
                    {
                        try
                        {
                            _process.CloseMainWindow();
                        }
                        catch
                        {
                        }
                        _process.Kill();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("停止进程出错：" + e.Message);
            }
            // Clearing the field makes the receive loop return on its next pass, and lets a later
            // Start create a new thread.
            _thread = null;
        }

        private static void SendMessage(MemoryShareMessageTypes memoryShareMessageTypes)
        {
            // Writes the command's integer value as BitConverter's 4 bytes at offset 0. Create
            // returns the one cached MemoryShare for this map name, which the receive thread also
            // uses.
            MemoryShare.Create("Blackboard.exe").Write(BitConverter.GetBytes((int)memoryShareMessageTypes), 0);
        }

        private static bool IsExistProcess(string processName)
        {
            var processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                if (p.ProcessName.CompareTo(processName) == 0)
                    return true;
            }

            return false;
        }

        private static void KillProcess(string processname)
        {
            Process[] processes = Process.GetProcesses();
            try
            {
                foreach (Process p in processes)
                {
                    Console.WriteLine(p.ProcessName);
                    if (p.ProcessName == processname)
                    {
                        p.Kill();
                        // Stops after the first match, so at most one process is killed per call.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        private static void StartReceiveMessage()
        {
            if (_thread != null)
            {
                return;
            }
            // As a background thread, it does not keep the process alive at exit.
            _thread = new Thread(() =>
            {
                var memoryShare = MemoryShare.Create("Blackboard.exe");
                while (true)
                {
                    if (_thread == null)
                    {
                        return;
                    }
                    try
                    {
                        // Reads the notification slot, 4 bytes at offset 8, which is separate from
                        // the command slot at offset 0.
                        var messageType = BitConverter.ToInt32(memoryShare.ReadBytes(4, 8), 0);
                        // Zero means nothing is pending; the slot is reset to 0 before handling,
                        // so each value is acted on once.
                        if (messageType > 0)
                        {
                            memoryShare.Write(BitConverter.GetBytes(0), 8);
                            var memoryShareMessageTypes = (MemoryShareMessageTypes)messageType;
                            // Flags are tested in this order and only the first match raises an
                            // event, so a value carrying several flags produces a single
                            // notification.
                            if (memoryShareMessageTypes.HasFlag(MemoryShareMessageTypes.ShowAnnotation))
                            {
                                // Events are raised on this background thread with a null sender.
                                AnnotationIsVisibleChanged?.Invoke(null, true);

                            }
                            else if (memoryShareMessageTypes.HasFlag(MemoryShareMessageTypes.HideAnnotation))
                            {
                                AnnotationIsVisibleChanged?.Invoke(null, false);
                            }
                            else if (memoryShareMessageTypes.HasFlag(MemoryShareMessageTypes.ShowBlackboard))
                            {
                                BlackboardIsVisibleChanged?.Invoke(null, true);
                            }
                            else if (memoryShareMessageTypes.HasFlag(MemoryShareMessageTypes.HideBlackboard))
                            {
                                BlackboardIsVisibleChanged?.Invoke(null, false);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Sleeps 1 ms between polls; read and decode errors above are ignored, and the
                    // loop keeps going.
                    Thread.Sleep(1);
                }
            })
            { IsBackground = true };
            _thread.Start();
        }

        #endregion
    }
}
