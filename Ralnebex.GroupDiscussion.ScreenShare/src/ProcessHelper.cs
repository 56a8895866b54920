using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
namespace Ralnebex.GroupDiscussion.ScreenShare
{
    /// <summary>
    /// 提供关于进程的一些动作
    /// </summary>
    public class ProcessHelper
    {
        /// <summary>
        /// Processes started or added here; Process_Exited removes each one when it ends.
        /// </summary>
        static List<Process> processes = new List<Process>();

        /// <summary>
        /// 进程是否存在
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool IsExistProcess(string processName)
        {
            // ProcessName has no ".exe" extension, so processName must be given without it.
            foreach (Process p in Process.GetProcesses())
            {
                if (p.ProcessName.CompareTo(processName) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Kill掉占用该端口的进程
        /// </summary>
        /// <param name="port"></param>
        public static void DisposePort(string port)
        {
            try
            {
                // Runs "netstat -ano" in a hidden cmd.
                Process p = new Process();
                //设置要启动的应用程序
                p.StartInfo.FileName = "cmd.exe";

                p.StartInfo.UseShellExecute = false;
                //是否重定向标准输入
                p.StartInfo.RedirectStandardInput = true;
                //是否重定向标准输出
                p.StartInfo.RedirectStandardOutput = true;
                //是否重定向错误输出
                p.StartInfo.RedirectStandardError = true;
                //是否不显示程序窗口
                p.StartInfo.CreateNoWindow = true;

                //启动程序
                p.Start();

                //向CMD窗口发送输入信息
                p.StandardInput.WriteLine("netstat -ano");
                // "exit" ends cmd, so ReadLine below eventually returns null instead of blocking.
                p.StandardInput.WriteLine("exit");
                Regex _regex = new Regex(@"\s+", RegexOptions.Compiled);
                string outPutData = "";
                //从进程中获取数据
                while ((outPutData = p.StandardOutput.ReadLine()) != null)
                {
                    outPutData = outPutData.Trim();
                    if (outPutData.StartsWith("TCP", StringComparison.OrdinalIgnoreCase))
                    {
                        outPutData = _regex.Replace(outPutData, ",");
                        var parts = outPutData.Split(',');
                        if (parts[1].EndsWith(":" + port))
                        {
                            Logger.Info(":" + port + "端口的进程ID：" + parts[4]);
                            Process.GetProcessById(Int32.Parse(parts[4])).Kill();
                            // Only the first matching process is killed. UDP lines are not
                            // checked.
                            break;
                        }
                    }
                }
                p.Close();
            }
            catch (Exception ec)
            {
                Logger.Error(ec);
            }


        }

        /// <summary>
        /// 判断是否存在进程
        /// </summary>
        /// <param name="processName"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static int IsExistProcess(string processName, string path)
        {
            int count = 0;
            foreach (var pro in Process.GetProcesses())
            {
                if (pro.ProcessName.CompareTo(processName) == 0)
                {
                    // MainModule throws for processes that cannot be inspected, e.g. without
                    // access rights; those are not counted. The path must match exactly, including
                    // case.
                    try
                    {
                        if (pro.MainModule.FileName.CompareTo(path) == 0)
                        {
                            count++;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            return count;
        }

        /// <summary>
        /// 杀死同名的进程
        /// </summary>
        /// <param name="processname"></param>
        public static void KillProcess(string processname)
        {
            Process[] localByName = Process.GetProcesses();
            try
            {
                foreach (Process process in localByName)
                {
                    Console.WriteLine(process.ProcessName);

                    // Stops after the first process with this name.
                    if (process.ProcessName == processname)
                    {
                        process.Kill();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("杀死进程出错：" + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// 杀死同名的进程
        /// </summary>
        /// <param name="processname"></param>
        public static void KillProcess(string processname, string path)
        {
            Process[] localByName = Process.GetProcesses();
            foreach (Process process in localByName)
            {
                try
                {
                    // Only the first process matching both name and full path is killed.
                    if (process.ProcessName == processname && process.MainModule.FileName == path)
                    {
                        process.Kill();
                        break;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("杀死进程出错：" + e.Message + " 进程：" + processname + e.StackTrace);
                }
            }
        }
        /// <summary>
        /// 开始一个新的进程
        /// </summary>
        /// <param name="path">进程的位置包括名字 如：d:/app.exe</param>
        /// <returns>成功true 失败：false</returns>
        public static bool StartNewProcess(string path, string ver)
        {
            // A tracked process with the same path blocks a second start. Returns false then, when
            // the file is missing, or when starting fails.
            foreach (var item in processes)
            {
                if (item.StartInfo.FileName == path)
                {
                    return false;
                }
            }


            if (File.Exists(path))
            {
                try
                {
                    Process p = Process.Start(path, ver); //打开新的进程
                    // Exited is only raised when EnableRaisingEvents is true.
                    p.EnableRaisingEvents = true;
                    p.Exited += new EventHandler(Process_Exited);
                    processes.Add(p);
                }
                catch (Exception e)
                {
                    Logger.Error("打开新的进程失败：processheiper 70 " + e.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        public static bool StartNewProcessByExplore(string path)
        {
            try
            {
                foreach (var item in processes)
                {
                    if (item.StartInfo.FileName == path)
                    {
                        return false;
                    }
                }


                if (File.Exists(path))
                {
                    // Started through Explorer and not added to processes, so it is never tracked
                    // or cleared here.
                    Process.Start("Explorer.exe", path);

                }
                else
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 添加进一个进程
        /// </summary>
        /// <param name="p"></param>
        public static void AddProcess(Process p)
        {
            try
            {
                p.EnableRaisingEvents = true;
                p.Exited += new EventHandler(Process_Exited);
                processes.Add(p);
            }
            catch (Exception e)
            {
                Logger.Error("添加进程失败");
            }

        }

        /// <summary>
        /// 进程退出时 在进程列表中取出该进程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Process_Exited(object sender, EventArgs e)
        {

            // The Process object is closed after removal and must not be used afterwards.
            Process p = (Process)sender;
            processes.Remove(p);
            p.Close();
        }

        /// <summary>
        /// 退出程序是 关闭所有打开的进程
        /// </summary>
        public static void ClearAllProcess()
        {
            try
            {
                for (int i = 0; i < processes.Count; ++i)
                {
                    Process p = processes[i];
                    // Kill follows CloseMainWindow without waiting, so processes are ended even if
                    // they ignore the close request.
                    p.CloseMainWindow();
                    p.Kill();
                    p.Dispose();
                }
                processes.Clear();
                processes = null;
            }
            catch (Exception ex)
            {
                Logger.Error("clear all process failed");
            }
        }
    }
}
