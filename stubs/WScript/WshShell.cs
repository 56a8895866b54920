// Stand-in for the COM coclass IWshRuntimeLibrary.WshShell ("Windows Script Host Object Model"
// interop), which no NuGet package serves. On Windows it creates the real WScript.Shell COM object
// and hands CreateShortcut on to it; callers cast the result to IWshShortcut.
using System;
using System.Reflection;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        private readonly object shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));

        /// <summary>
        /// Opens the .lnk at pathLink, or starts a new one that Save writes there.
        /// </summary>
        public object CreateShortcut(string pathLink)
        {
            return shell.GetType().InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { pathLink });
        }
    }
}
