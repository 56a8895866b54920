using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Ralnebex.GroupDiscussion.ScreenShare
{
    /// <summary>
    /// Loads a native library at run time and hands out its exports as delegates.
    /// </summary>
    public static class DllWrapper
    {
        /// <summary>
        /// Handle that stands for the managed RalnebexDecoder stand-in when the native decoder is
        /// not beside the program.
        /// </summary>
        private static readonly IntPtr StandInDecoder = new IntPtr(-2);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, LoadLibraryFlags dwFlags);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        /// <summary>
        /// Loads the library at fullPath, with its dependencies looked up in its own folder.
        /// Throws when it cannot be loaded.
        /// </summary>
        public static IntPtr LoadSDK(string fullPath)
        {
            if (!File.Exists(fullPath) && Path.GetFileName(fullPath) == RalnebexDecoder.FileName)
            {
                return StandInDecoder;
            }
            var hModule = LoadLibraryEx(fullPath, IntPtr.Zero, LoadLibraryFlags.LOAD_WITH_ALTERED_SEARCH_PATH);
            if (hModule == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "加载失败：" + fullPath);
            }
            return hModule;
        }

        /// <summary>
        /// Returns the export as a delegate of delegateType, or null when the library has no such
        /// export.
        /// </summary>
        public static Delegate GetFunctionAddress(IntPtr hModule, string export, Type delegateType)
        {
            if (hModule == StandInDecoder)
            {
                var method = typeof(RalnebexDecoder).GetMethod(export, BindingFlags.Public | BindingFlags.Static);
                return method == null ? null : Delegate.CreateDelegate(delegateType, method, false);
            }
            var address = GetProcAddress(hModule, export);
            if (address == IntPtr.Zero)
            {
                return null;
            }
            return Marshal.GetDelegateForFunctionPointer(address, delegateType);
        }
    }
}
