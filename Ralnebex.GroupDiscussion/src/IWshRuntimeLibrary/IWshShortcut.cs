/*
 * Declares the Windows Script Host shortcut object, so managed code can read and write a .lnk
 * file's target, arguments, working directory, icon, hotkey, window style and description. It can
 * also Load an existing shortcut or Save the current one. Instances come from the COM runtime, not
 * from managed construction. Each string crosses the boundary as a BSTR.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
  /// <summary>
  /// COM interop declaration for the Windows Script Host shortcut object; the Guid and DispIds must
  /// match the COM type library exactly, or calls bind to the wrong member. It is a dual interface,
  /// called through its vtable: every member stands in the type library's order, used or not.
  /// </summary>
  [ComImport, DefaultMember("FullName"), Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
  public interface IWshShortcut
  {
    /// <summary>
    /// FullName is the interface's default member and is read-only. DispId 0 is the standard
    /// dispatch ID for a default value.
    /// </summary>
    [DispId(0)]
    string FullName { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// DispIds 0x3e8 through 0x3ef are consecutive, one per property, and follow the type library's
    /// order.
    /// </summary>
    [DispId(0x3e8)]
    string Arguments { [DispId(0x3e8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3e8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    [DispId(0x3e9)]
    string Description { [DispId(0x3e9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3e9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    [DispId(0x3ea)]
    string Hotkey { [DispId(0x3ea), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3ea), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    [DispId(0x3eb)]
    string IconLocation { [DispId(0x3eb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3eb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    /// <summary>
    /// Only a setter is declared, so the relative path can be written but never read back through
    /// this interface.
    /// </summary>
    [DispId(0x3ec)]
    string RelativePath { [DispId(0x3ec), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    [DispId(0x3ed)]
    string TargetPath { [DispId(0x3ed), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3ed), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    /// <summary>
    /// Unlike the other properties, WindowStyle is an int and is not marshalled as a BSTR.
    /// </summary>
    [DispId(0x3ee)]
    int WindowStyle { [DispId(0x3ee), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x3ee), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    [DispId(0x3ef)]
    string WorkingDirectory { [DispId(0x3ef), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x3ef), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

    /// <summary>
    /// Load takes the shortcut file's path as an input BSTR and fills the properties from that
    /// file.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7d0)]
    void Load([In, MarshalAs(UnmanagedType.BStr)] string PathLink);

    /// <summary>
    /// Save writes the current property values to the shortcut file; setting a property changes
    /// nothing on disk until Save is called.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7d1)]
    void Save();
  }
}
