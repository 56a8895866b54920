/*
 * Hosts the main window, which on load deletes the first seven entries of its native system menu
 * through user32 calls. It logs its size on each resize and cancels every close request.
 */
using Ralnebex.GroupDiscussion.Blackboard;
using Ralnebex.GroupDiscussion.Contracts.ScreenShare;
using Ralnebex.GroupDiscussion.EventHandlers;
using Ralnebex.GroupDiscussion.Models;
using Ralnebex.GroupDiscussion.ScreenShare;
using Ralnebex.GroupDiscussion.ViewModels;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ILocalEventBus localEventBus;
        public MainWindow()
        {
            InitializeComponent();
            Closing += MainWindow_Closing;
            SizeChanged += MainWindow_SizeChanged;
            Loaded += MainWindow_Loaded;

        }
        /// <summary>
        /// Native user32 entry points for reading and editing the window's system menu; only
        /// GetSystemMenu, DeleteMenu and DrawMenuBar are called here.
        /// </summary>
        [DllImport("User32.dll")]
        internal static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("User32.dll")]
        internal static extern int GetMenuItemCount(IntPtr hMenu);

        [DllImport("User32.dll")]
        internal static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);

        [DllImport("user32.dll")]
        internal static extern bool DeleteMenu(IntPtr hMenu, uint uPosition, uint uFlags);

        [DllImport("User32.dll")]
        internal static extern int DrawMenuBar(IntPtr hMenu);

        /// <summary>
        /// Menu flag values; MF_BYPOSITION makes DeleteMenu treat its argument as a zero-based
        /// position rather than a command ID.
        /// </summary>
        internal const int MF_ENABLED = 0x00000000;
        internal const int MF_GRAYED = 0x00000001;
        internal const int MF_DISABLED = 0x00000002;
        internal const int MF_BYCOMMAND = 0x00000000;
        internal const int MF_BYPOSITION = 0x00000400;
        readonly ILogger logger = Logger.GetLogger();
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            RemoveUnwantedSystemMenuItems(this);
        }
        bool RemoveUnwantedSystemMenuItems(Window window)
        {
            try
            {
                if (window == null) return false;
                WindowInteropHelper interop = new WindowInteropHelper(window);
                // Passing 0 for bRevert returns the window's current system menu for editing
                // instead of restoring the default one.
                IntPtr hMenu = GetSystemMenu(interop.Handle, 0);
                // Deletes positions 6 down to 0, highest first, so that earlier deletions don't
                // shift the positions still to be removed. The non-short-circuit & runs all seven
                // calls and yields true only if each of them succeeded.
                var opt =
     DeleteMenu(hMenu, 6, MF_BYPOSITION) &
     DeleteMenu(hMenu, 5, MF_BYPOSITION) &
     DeleteMenu(hMenu, 4, MF_BYPOSITION) &
     DeleteMenu(hMenu, 3, MF_BYPOSITION) &
     DeleteMenu(hMenu, 2, MF_BYPOSITION) &
     DeleteMenu(hMenu, 1, MF_BYPOSITION) &
     DeleteMenu(hMenu, 0, MF_BYPOSITION);
                // Redraws after the edit; the return value reports only the deletions.
                DrawMenuBar(hMenu);
                return opt;




            }
            catch (Exception ex) { Logger.Error(ex); }
            // This is reached only after an exception was logged, and it reports failure.
            return false;
        }
        private void MainWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                bool isVisible = (bool)e.NewValue;
                if (isVisible)
                {
                    // Becoming visible requests a fresh arrange pass.
                    InvalidateArrange();

                }
            }
            catch (Exception ex) { Logger.Error(ex); }

        }

        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                Logger.Info(RenderSize.ToString());
                Logger.Info(ActualWidth.ToString() + " " + ActualHeight);

            }
            catch (Exception ex) { Logger.Error(ex); }

        }
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Every close request is cancelled, so the user cannot close this window on its own.
            e.Cancel = true;
        }

        protected override void OnContentRendered(EventArgs e)
        {
        }
    }
}
