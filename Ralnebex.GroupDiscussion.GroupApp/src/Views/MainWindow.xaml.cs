/*
 * Makes a transparent overlay switch between passing clicks through to windows beneath and
 * catching them. With desktop composition it toggles the WS_EX_TRANSPARENT extended style and
 * keeps WS_EX_LAYERED set on extended style changes; without composition it swaps between a
 * transparent background and a solid brush. A global mouse hook hit-tests every press against this
 * window, and a press inside the button named btn makes it catch input again, while clicking that
 * button turns pass-through on.
 */
using Gma.System.MouseKeyHook;
using Ralnebex.GroupDiscussion.Common;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private const int WM_STYLECHANGED = 0x007C;
        private IKeyboardMouseEvents m_GlobalHook;
        private readonly IntPtr _hwnd;
        private readonly bool _dwmEnabled = Win32.Dwmapi.DwmIsCompositionEnabled();
        public MainWindow()
        {
            InitializeComponent();

            if (_dwmEnabled)
            {
                // EnsureHandle creates the native window before it is shown, so _hwnd is valid for
                // the style calls.
                _hwnd = new WindowInteropHelper(this).EnsureHandle();
                Loaded += Window_Loaded;
                Background = Brushes.Transparent;
            }
            else
            {
                // AllowsTransparency cannot be changed once the handle exists, so the handle is
                // taken only after setting it.
                this.AllowsTransparency = true;
                Background = BrushCreator.GetOrCreate("#010000");
                _hwnd = new WindowInteropHelper(this).EnsureHandle();
            }

            m_GlobalHook = Hook.GlobalEvents();
            m_GlobalHook.MouseDown += M_GlobalHook_MouseDown;
        }

        private void M_GlobalHook_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Hook coordinates are screen pixels and are converted to window coordinates.
            if (PresentationSource.FromVisual(this) == null)
            {
                return;
            }
            GetCurrentElement(PointFromScreen(new Point(e.Location.X, e.Location.Y)));
        }

        private void GetCurrentElement(Point point)
        {
            PointHitTestParameters pointHitTestParameters = new PointHitTestParameters(point);
            VisualTreeHelper.HitTest(this, HitTestFilter, HitTestCallback, pointHitTestParameters);
        }

        /// <summary>
        /// A visual whose type is named exactly Button is skipped but its children are still
        /// tested, so the hit lands on an inner visual and HitTestCallback walks up from it;
        /// subclasses such as BUttonEx are not skipped.
        /// </summary>
        private HitTestFilterBehavior HitTestFilter(DependencyObject o)
        {
            if (o.GetType().Name == "Button")
            {
                return HitTestFilterBehavior.ContinueSkipSelf;
            }

            return HitTestFilterBehavior.Continue;
        }
        private HitTestResultBehavior HitTestCallback(HitTestResult result)
        {
            // Only a hit inside the button named btn turns pass-through off, and the test stops
            // there.
            Button Button = GetParentObject<Button>(result.VisualHit, "btn");
            Logger.Debug("result.VisualHit:" + result.VisualHit.ToString());
            Logger.Debug("btn:" + Button?.ToString());
            if (Button != null)
            {
                SetTransparentNotHitThrough();

                return HitTestResultBehavior.Stop;
            }

            return HitTestResultBehavior.Continue;
        }

        public T GetParentObject<T>(DependencyObject obj, string name) where T : FrameworkElement
        {

            DependencyObject parent = VisualTreeHelper.GetParent(obj);
            while (parent != null)
            {
                // && binds tighter than the non-short-circuit |, so this reads as a T with the
                // given name, or an empty name.
                if (parent is T && ((T)parent).Name == name | string.IsNullOrEmpty(name))
                {
                    return (T)parent;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var source = PresentationSource.FromVisual(this) as HwndSource;
            // On this message for GWL_EXSTYLE, the STYLESTRUCT in lParam is rewritten to add
            // WS_EX_LAYERED to the new style and marked handled.
            source.AddHook((IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) => {
                if (msg == WM_STYLECHANGED
                    && (int)wParam == (int)Win32.GetWindowLongFields.GWL_EXSTYLE)
                {
                    Win32.STYLESTRUCT ss = (Win32.STYLESTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.STYLESTRUCT));
                    ss.styleNew = ss.styleNew | (int)Win32.windowStyles.WS_EX_LAYERED;
                    Marshal.StructureToPtr(ss, lParam, false);
                    handled = true;
                }
                return IntPtr.Zero;
            }
            );
        }

        public void SetTransparentHitThrough()
        {
            if (_dwmEnabled)
            {
                // ORs WS_EX_TRANSPARENT into the current extended style so mouse input passes to
                // windows beneath.
                Win32.User32.SetWindowLongPtr(_hwnd, Win32.GetWindowLongFields.GWL_EXSTYLE,
                    (IntPtr)(int)((long)Win32.User32.GetWindowLongPtr(_hwnd, Win32.GetWindowLongFields.GWL_EXSTYLE) | (int)Win32.windowStyles.WS_EX_TRANSPARENT));
            }
            else
            {
                // With AllowsTransparency, fully transparent pixels take no mouse input, so clicks
                // go through.
                this.Background = Brushes.Transparent;
            }
        }

        public void SetTransparentNotHitThrough()
        {
            if (_dwmEnabled)
            {
                // Masks WS_EX_TRANSPARENT out so the window catches mouse input again.
                Win32.User32.SetWindowLongPtr(_hwnd, Win32.GetWindowLongFields.GWL_EXSTYLE,
                    (IntPtr)(int)((long)Win32.User32.GetWindowLongPtr(_hwnd, Win32.GetWindowLongFields.GWL_EXSTYLE) & ~(long)(int)Win32.windowStyles.WS_EX_TRANSPARENT));
            }
            else
            {
                this.Background = BrushCreator.GetOrCreate("#010000");
            }
        }

        /// <summary>
        /// The next hooked press over btn switches pass-through back off.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SetTransparentHitThrough();
            Logger.Debug(btn.IsEnabled.ToString());
            Logger.Debug(btn.IsHitTestVisible.ToString());
        }
    }



    /// <summary>
    /// Both overrides return the base result, so hit testing behaves as for Button.
    /// </summary>
    public class BUttonEx : Button
    {
        protected override GeometryHitTestResult HitTestCore(GeometryHitTestParameters hitTestParameters)
        {
            return base.HitTestCore(hitTestParameters);
        }

        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            return base.HitTestCore(hitTestParameters);
        }

    }
}
