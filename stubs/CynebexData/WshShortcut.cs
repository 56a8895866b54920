// Stand-in for the parts of the "Windows Script Host Object Model" COM interop (IWshRuntimeLibrary)
// that ShortcutHelper uses beyond Ralnebex.GroupDiscussion's WshShell stand-in: the WshShellClass
// coclass name, and a shortcut interface that has Arguments. The shortcut is reached through
// IDispatch by DispId, so on Windows the real WScript.Shell object does the work. Internal to
// Cynebex.Data, so it does not clash with the IWshShortcut in Ralnebex.GroupDiscussion.
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    internal class WshShellClass : WshShell
    {
    }

    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IWshShortcut
    {
        [DispId(0x3e8)]
        string Arguments { get; set; }

        [DispId(0x3ed)]
        string TargetPath { get; set; }

        [DispId(0x3ee)]
        int WindowStyle { get; set; }

        [DispId(0x3ef)]
        string WorkingDirectory { get; set; }

        [DispId(0x7d1)]
        void Save();
    }
}
