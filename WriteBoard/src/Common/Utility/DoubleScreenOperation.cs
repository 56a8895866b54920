/*
 * Tracks the connected displays and moves registered top-level windows between the primary display
 * and one other display. Every public member that reads screen geometry first calls GetScreens,
 * which rebuilds the shared static Screens array from the current display list and converts
 * device-pixel bounds into 96-per-inch units by dividing by WinBoardPara.DPI. The move helpers
 * convert those values back to device pixels and call NativeMethods.SetWindowPos, so the window
 * fills the chosen display with its top at y = 0. Windows are registered by type and handle in
 * WindowList, and SwicthWindow flips every registered window to the display it is not on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using Forms = System.Windows.Forms;

namespace Cynebex.Drawing.Common.Utility
{
    public class DoubleScreenOperation
    {
        /// <summary>
        /// Same value as the Win32 SWP_NOZORDER flag, which keeps the window's current z-order, so
        /// SetWindowPos ignores the -2 insert-after argument passed below.
        /// </summary>
        private const uint SWP_NOZORDER = 0x0004;

        /// <summary>
        /// One display's bounds in 96-per-inch units, plus whether it is the primary display.
        /// </summary>
        public class ScreenPara
        {
            public double Left;
            public double Top;
            public double Width;
            public double Height;
            public int Index;
            public bool IsMainScreen;
        }
        /// <summary>
        /// Shared cache that GetScreens rebuilds on each call; its indexes follow
        /// Forms.Screen.AllScreens order, which ScreenIndex and the SecondScreen properties rely
        /// on.
        /// </summary>
        private static ScreenPara[] Screens;
        private static void GetScreens()
        {
            Screens = new ScreenPara[Forms.Screen.AllScreens.Length];
            for (int i = 0; i < Forms.Screen.AllScreens.Length; i++)
            {
                // With WinBoardPara.DPI at 144, a display 2880 device pixels wide gets Width 2880
                // / 144 * 96 = 1920.
                Screens[i] = new ScreenPara()
                {
                    Left = Forms.Screen.AllScreens[i].Bounds.Left / WinBoardPara.DPI * 96,
                    Top = Forms.Screen.AllScreens[i].Bounds.Top / WinBoardPara.DPI * 96,
                    Width = Forms.Screen.AllScreens[i].Bounds.Width / WinBoardPara.DPI * 96,
                    Height = Forms.Screen.AllScreens[i].Bounds.Height / WinBoardPara.DPI * 96,
                    IsMainScreen = Forms.Screen.AllScreens[i].Primary
                };
            }
        }

        /// <summary>
        /// Smallest left edge over all displays; it is negative when a display sits left of the
        /// primary one.
        /// </summary>
        public static double AllScreenLeft
        {
            get
            {
                GetScreens();
                var list = new List<double>();
                foreach (ScreenPara para in Screens)
                {
                    list.Add(para.Left);
                }
                return list.Min();
            }
        }

        /// <summary>
        /// Largest right edge (Left + Width) over all displays.
        /// </summary>
        public static double AllScreenRight
        {
            get
            {
                GetScreens();
                var list = new List<double>();
                foreach (ScreenPara para in Screens)
                {
                    list.Add(para.Left + para.Width);
                }
                return list.Max();
            }
        }

        /// <summary>
        /// Sum of widths, not Right minus Left; the two agree only when displays sit side by side
        /// with no gap or overlap. For example, 1920 and 1280 give 3200.
        /// </summary>
        public static double AllScreenWidth
        {
            get
            {
                GetScreens();
                double w = 0;
                foreach (ScreenPara para in Screens)
                {
                    w += para.Width;
                }
                return w;
            }
        }
        /// <summary>
        /// Returns 0 when no display is flagged primary.
        /// </summary>
        public static double MainScreenLeft
        {
            get
            {
                GetScreens();
                foreach(ScreenPara para in Screens)
                {
                    if (para.IsMainScreen) return para.Left;
                }
                return 0;
            }
        }
        /// <summary>
        /// When no display is flagged primary, this and MainScreenHeight fall back to
        /// SystemParameters primary-screen values.
        /// </summary>
        public static double MainScreenWidth
        {
            get
            {
                GetScreens();
                foreach (ScreenPara para in Screens)
                {
                    if (para.IsMainScreen) return para.Width;
                }
                return SystemParameters.PrimaryScreenWidth;
            }
        }
        public static double MainScreenHeight
        {
            get
            {
                GetScreens();
                foreach (ScreenPara para in Screens)
                {
                    if (para.IsMainScreen) return para.Height;
                }
                return SystemParameters.PrimaryScreenHeight;
            }
        }
        /// <summary>
        /// Counts displays straight from Screen.AllScreens rather than from the cached Screens
        /// array.
        /// </summary>
        public static int ScreenCount => Screen.AllScreens.Length;
        /// <summary>
        /// Only X is compared, with both edges inclusive, and the first match wins. For displays
        /// spanning 0–1920 and 1920–3840, x = 1920 gives index 0. Returns -1 when X lies outside
        /// every span.
        /// </summary>
        public static int ScreenIndex(Point p)
        {
            GetScreens();
            for (int index = 0; index < ScreenCount; index++)
            {
                if (p.X >= Screens[index].Left &&
                    p.X <= Screens[index].Left + Screens[index].Width)
                    return index;
            }
            return -1;
        }
        /// <summary>
        /// An unmatched point gives index -1 here, and the main screen's left is returned.
        /// </summary>
        public static int ScreenLeft(Point p)
        {
            int index = ScreenIndex(p);
            return index < 0 ? (int)MainScreenLeft : (int)Screens[index].Left;
        }
        public static bool IsMainScreen(int index)
        {
            GetScreens();
            // An index at or beyond the display count gives false instead of reading past the
            // array.
            if (!(index < Screens.Length)) return false;
            if (Screens[index].IsMainScreen) return true;
            return false;
        }

        /// <summary>
        /// With two displays, this picks the non-primary one. With more, it picks the entry after
        /// the primary in display order, or the one before when the primary is last; three displays
        /// with the primary at index 2 give index 1. With one display, or no primary, it returns 0.
        /// SecondScreenWidth and SecondScreenHeight make the same choice.
        /// </summary>
        public static double SecondScreenLeft
        {
            get
            {
                GetScreens();
                if (ScreenCount == 2)
                {
                    foreach (ScreenPara para in Screens)
                    {
                        if (!para.IsMainScreen) return para.Left;
                    }
                }
                else if (ScreenCount > 2)
                {
                    for(int index = 0;index < ScreenCount;++index)
                    {
                        if(Screens[index].IsMainScreen)
                        {
                            if (index < ScreenCount - 1)
                                return Screens[index + 1].Left;
                            else return Screens[index - 1].Left;
                        }
                    }
                }

                return 0;
            }
        }

        public static double SecondScreenWidth
        {
            get
            {
                GetScreens();
                if (ScreenCount == 2)
                {
                    foreach (ScreenPara para in Screens)
                    {
                        if (!para.IsMainScreen) return para.Width;
                    }
                }
                else if(ScreenCount>2)
                {
                    for (int index = 0; index < ScreenCount; ++index)
                    {
                        if (Screens[index].IsMainScreen)
                        {
                            if (index < ScreenCount - 1)
                                return Screens[index + 1].Width;
                            else return Screens[index - 1].Width;
                        }
                    }
                }
                return 0;
            }
        }

        public static double SecondScreenHeight
        {
            get
            {
                GetScreens();
                if (ScreenCount == 2)
                {
                    foreach (ScreenPara para in Screens)
                    {
                        if (!para.IsMainScreen) return para.Height;
                    }
                }
                else if (ScreenCount > 2)
                {
                    for (int index = 0; index < ScreenCount; ++index)
                    {
                        if (Screens[index].IsMainScreen)
                        {
                            if (index < ScreenCount - 1)
                                return Screens[index + 1].Height;
                            else return Screens[index - 1].Height;
                        }
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// The window needs a native handle already, since WindowInteropHelper.Handle is
        /// IntPtr.Zero until one exists. A SecondScreenLeft of 1920 at DPI 144 becomes x = 1920 /
        /// 96 * 144 = 2880.
        /// </summary>
        public static void SetWindowToSecondScreen(Window w)
        {
            IntPtr handle = (new WindowInteropHelper(w)).Handle;
            NativeMethods.SetWindowPos(handle, -2, (int)(SecondScreenLeft / 96 * WinBoardPara.DPI), 0, 
                (int)(SecondScreenWidth / 96 * WinBoardPara.DPI), (int)(SecondScreenHeight / 96 * WinBoardPara.DPI), 
                SWP_NOZORDER);
        }
        public static void SetWindowToSecondScreen(IntPtr wnd)
        {
            NativeMethods.SetWindowPos(wnd, -2, (int)(SecondScreenLeft / 96 * WinBoardPara.DPI), 0,
                (int)(SecondScreenWidth / 96 * WinBoardPara.DPI), (int)(SecondScreenHeight / 96 * WinBoardPara.DPI),
                SWP_NOZORDER);
        }

        /// <summary>
        /// Same move as SetWindowToSecondScreen, using the MainScreen values and their fallbacks.
        /// </summary>
        public static void SetWindowToMainScreen(Window w)
        {
            IntPtr handle = (new WindowInteropHelper(w)).Handle;
            NativeMethods.SetWindowPos(handle, -2, (int)(MainScreenLeft / 96 * WinBoardPara.DPI), 0,
                (int)(MainScreenWidth / 96 * WinBoardPara.DPI), (int)(MainScreenHeight / 96 * WinBoardPara.DPI),
                SWP_NOZORDER);
        }
        public static void SetWindowToMainScreen(IntPtr wnd)
        {
            NativeMethods.SetWindowPos(wnd, -2, (int)(MainScreenLeft / 96 * WinBoardPara.DPI), 0,
                (int)(MainScreenWidth / 96 * WinBoardPara.DPI), (int)(MainScreenHeight / 96 * WinBoardPara.DPI),
                SWP_NOZORDER);
        }

        /// <summary>
        /// Holds one handle per window type, shared by every caller of the move and switch helpers.
        /// </summary>
        public static Dictionary<Type, IntPtr> WindowList = new Dictionary<Type, IntPtr>();
        public static void AddWindow(Type type,IntPtr ptr)
        {
            // A handle already stored under any type is ignored. A type already registered with a
            // different handle makes Dictionary.Add throw ArgumentException.
            if (WindowList.ContainsValue(ptr)) return;
            WindowList.Add(type, ptr);
        }
        public static void RemoveWindow(Type type)
        {
            try
            {
                // An unregistered type leaves the list unchanged.
                if (WindowList.ContainsKey(type))
                    WindowList.Remove(type);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        public static void RemoveWindow(IntPtr ptr)
        {
            if (WindowList.ContainsValue(ptr))
            {
                foreach (var w in WindowList)
                {
                    if (w.Value == ptr)
                    {
                        WindowList.Remove(w.Key);
                        // Leaving the loop right after Remove is required, because changing the
                        // dictionary invalidates the foreach enumerator. Only the first entry
                        // holding the handle is removed.
                        break;
                    }
                }
            }
        }
        public static void SwicthWindow(bool NeedSwitch = true)
        {
            GetScreens();
            // With one display, nothing moves and no message is sent.
            if (ScreenCount == 1) return;
            foreach (var w in WindowList)
            {
                NativeMethods.YORect rt;
                NativeMethods.GetWindowRect(w.Value, out rt);
                // The probe sits 10 units right of the window's left edge, because ScreenIndex
                // includes both edges. A window starting at x = 1920 on displays spanning 0–1920
                // and 1920–3840 probes 1930 and matches index 1, not 0.
                int index = ScreenIndex(new Point(rt.Left * 96 / WinBoardPara.DPI + 10, rt.Top * 96 / WinBoardPara.DPI));
                // ScreenIndex returns -1 for a window lying off all screens; such a window is moved
                // to the main screen.
                if (index >= 0 && Screens[index].IsMainScreen)
                {
                    SetWindowToSecondScreen(w.Value);
                }
                else
                    SetWindowToMainScreen(w.Value);
            }
            // Sends the notification only after all windows have moved; passing false moves them
            // silently.
            if (NeedSwitch) StaticClass.SendData("WriteBoard_Swicth");
        }
        /// <summary>
        /// Snaps the window to fill whichever display its top-left probe lands on, using the main
        /// display when the probe matches none. The type must be registered, since the dictionary
        /// indexer throws KeyNotFoundException otherwise.
        /// </summary>
        public static void SetWindowTegether(Type type)
        {
            GetScreens();
            NativeMethods.YORect rt;
            NativeMethods.GetWindowRect(WindowList[type], out rt);
            int index = ScreenIndex(new Point(rt.Left * 96 / WinBoardPara.DPI + 10, rt.Top * 96 / WinBoardPara.DPI));
            if (index < 0 || Screens[index].IsMainScreen)
            {
                SetWindowToMainScreen(WindowList[type]);
            }
            else
                SetWindowToSecondScreen(WindowList[type]);
        }
        public static double GetWindowsLeft(Type t)
        {
            GetScreens();
            NativeMethods.YORect rt;
            NativeMethods.GetWindowRect(WindowList[t], out rt);
            // Converts back to 96-per-inch units: 2880 device pixels at DPI 144 give 1920.
            return rt.Left*96/WinBoardPara.DPI;
        }
    }
}
