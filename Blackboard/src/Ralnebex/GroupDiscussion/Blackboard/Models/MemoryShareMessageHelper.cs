/*
 * Listens on a shared 1024-byte memory block named after the program and turns values written into
 * it into MessageReceived events. StartAsync runs a polling thread that reads a 32-bit number from
 * offset 0 about once a millisecond. A positive value is reset to 0 and then raised as a
 * MemoryShareMessageTypes. Stop sets the shared _isStopping flag and waits for that thread, while
 * SendMessage writes a value into the same-named block at offset 8.
 */
using Ralnebex.GroupDiscussion.Utils;
using System;
using System.Threading;

namespace Ralnebex.GroupDiscussion.Blackboard.Models
{
    /// <summary>
    /// 通过内存共享处理Blackboard与其他程序间的交互
    /// </summary>
    static class MemoryShareMessageHelper
    {
        /// <summary>
        /// Raised on the polling thread, not the UI thread, with a null sender; for example, a
        /// stored 2 arrives as (MemoryShareMessageTypes)2.
        /// </summary>
        public static event EventHandler<MemoryShareMessageTypes> MessageReceived;

        static Thread _thread;

        static bool _isStopping = false;
        /// <summary>
        /// 异步启动内存共享监听程序
        /// </summary>
        public static void StartAsync()
        {
            _thread = new Thread(() =>
            {
                var memory = MemoryShare.Create($"{nameof(Blackboard)}.exe", 1024);
                while (true)
                {
                    if (_isStopping)
                    {
                        return;
                    }
                    try
                    {
                        var arr = memory.ReadBytes(4, 0);
                        var t = BitConverter.ToInt32(arr, 0);
                        if (t > 0)
                        {
                            // The slot is cleared before the event is raised, so the next poll
                            // does not raise the same message again.
                            memory.Write(BitConverter.GetBytes(0), 0);
                            MessageReceived?.Invoke(null, (MemoryShareMessageTypes)t);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    Thread.Sleep(1);
                }
            });
            _thread.Start();
        }
        /// <summary>
        /// 停止内存共享程序
        /// </summary>
        public static void Stop()
        {
            try
            {
                _isStopping = true;
                _thread.Join();
            }
            catch (Exception e)
            {

            }
        }
        public static void SendMessage(MemoryShareMessageTypes memoryShareMessageTypes)
        {
            var memory = MemoryShare.Create($"{nameof(Blackboard)}.exe", 1024);
            memory.Write(BitConverter.GetBytes((int)memoryShareMessageTypes), 8);
        }
    }
}
