/*
 * Declares kernel32, shell32 and user32 functions for reading the user's display language, pulling
 * icons out of a file, and reading and moving a window's screen rectangle. The Windows LANGID
 * values are named in an enum. GetUserDefaultUILanguage returns a raw LANGID that a caller can
 * cast to LanguageID, and the YORect filled by GetWindowRect gives edges in the same screen pixels
 * that SetWindowPos takes.
 */
using System;
using System.Runtime.InteropServices;

namespace Cynebex.Drawing.Common.Utility
{
    /// <summary>
    /// Win32 calls of the board: the UI language (to pick a language dictionary), the icon of a
    /// shortcut target, and placing windows on a screen.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>Windows language identifiers (LANGID).</summary>
        public enum LanguageID
        {
            /// <summary>
            /// Each LANGID holds the primary language in its low 10 bits and the sublanguage above
            /// them. English_UK 0x0809 masked with 0x3FF gives 0x09, the same as English_US. A
            /// value from GetUserDefaultUILanguage that is not listed still casts, but it matches
            /// no named member.
            /// </summary>
            Arabic = 0x0401, Arabic_Iraq = 0x0801, Arabic_Egypt = 0x0C01, Arabic_Libya = 0x1001, Arabic_Algeria = 0x1401,
            Arabic_Morocco = 0x1801, Arabic_Tunisia = 0x1C01, Arabic_Oman = 0x2001, Arabic_Yemen = 0x2401, Arabic_Syria = 0x2801,
            Arabic_Jordan = 0x2C01, Arabic_Lebanon = 0x3001, Arabic_Kuwait = 0x3401, Arabic_UAE = 0x3801, Arabic_Bahrain = 0x3C01,
            Arabic_Qatar = 0x4001,
            Chinese_Taiwan = 0x0404, Chinese = 0x0804, Chinese_HK = 0x0C04, Chinese_Singapore = 0x1004,
            Danish = 0x0406,
            German = 0x0407, German_Swiss = 0x0807, German_Austrian = 0x0C07, German_Luxembourg = 0x1007, German_Liechtenstein = 0x1407,
            Greek = 0x0408,
            English_US = 0x0409, English_UK = 0x0809, English_Australian = 0x0C09, English_Canadian = 0x1009, English_NewZealand = 0x1409,
            English_Ireland = 0x1809, English_SouthAfrica = 0x1C09, English_Jamaica = 0x2009, English_Caribbean = 0x2409,
            English_Belize = 0x2809, English_Trinidad = 0x2C09,
            Spanish_TraditionalSort = 0x040A, Spanish_Mexican = 0x080A, Spanish_ModernSort = 0x0C0A, Spanish_Guatemala = 0x100A,
            Spanish_CostaRica = 0x140A, Spanish_Panama = 0x180A, Spanish_DominicanRepublic = 0x1C0A, Spanish_Venezuela = 0x200A,
            Spanish_Colombia = 0x240A, Spanish_Peru = 0x280A, Spanish_Argentina = 0x2C0A, Spanish_Ecuador = 0x300A,
            Spanish_Chile = 0x340A, Spanish_Uruguay = 0x380A, Spanish_Paraguay = 0x3C0A, Spanish_Bolivia = 0x400A,
            Spanish_El_Salvador = 0x440A, Spanish_Honduras = 0x480A, Spanish_Nicaragua = 0x4C0A, Spanish_PuertoRico = 0x500A,
            Hebrew = 0x040D, Hungarian = 0x040E,
            Italian = 0x0410, Italian_Swiss = 0x0810,
            Japanese = 0x0411, Korean = 0x0412, Korean_Johab = 0x0812,
            Dutch = 0x0413, Dutch_Belgian = 0x0813,
            Norwegian_Bokmal = 0x0414, Norwegian_Nynorsk = 0x0814,
            Polish = 0x0415, Portuguese_Brazilian = 0x0416, Portuguese = 0x0816,
            Russian = 0x0419, Swedish = 0x041D, Swedish_Finland = 0x081D, Thai = 0x041E, Turkish = 0x041F,
            Indonesian = 0x0421, Ukrainian = 0x0422
        }

        /// <summary>
        /// Laid out like the Win32 RECT. Right and Bottom lie just past the last pixel, so the
        /// width is Right minus Left.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct YORect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("kernel32.dll")]
        public static extern ushort GetUserDefaultUILanguage();

        /// <summary>
        /// The handles written into the two arrays belong to the caller and stay valid until they
        /// are passed to DestroyIcon.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern uint ExtractIconEx(string lpszFile, int nIconIndex, int[] phiconLarge, int[] phiconSmall, int nIcons);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Returns false when the call fails, for example for a handle that no longer names a
        /// window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out YORect lpRect);
    }
}
