// Stand-in for the WshShellClass coclass name of the "Windows Script Host Object Model" COM interop
// (IWshRuntimeLibrary), which ShortcutHelper creates: it is Ralnebex.GroupDiscussion's WshShell
// stand-in, whose IWshShortcut (with Arguments) the shortcut is cast to.
namespace IWshRuntimeLibrary
{
    internal class WshShellClass : WshShell
    {
    }
}
