/*
 * Hosts the board view, optionally embedded in another window and narrowed by a right margin, and
 * reports its visibility over MemoryShareMessageHelper. Closing is always cancelled, so only
 * hiding and Show2 change its state, and these send HideBlackboard and ShowBlackboard.
 */
using Ralnebex.GroupDiscussion.Blackboard.Models;
using Ralnebex.GroupDiscussion.Blackboard.Utils;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Forms = System.Windows.Forms;

namespace Ralnebex.GroupDiscussion.Blackboard.Views
{
    /// <summary>
    /// BlackboardWindow.xaml 的交互逻辑
    /// </summary>
    public partial class BlackboardWindow : Window
    {
        /// <summary>
        /// Set only when a positive right margin is given; otherwise it stays null.
        /// </summary>
        public static Thickness? RootGridMargin;

        public BlackboardWindow(int? parentHandle, int? right)
        {
            InitializeComponent();
            // The toolbar's close hides the board, as its minimise does (closing is always cancelled,
            // and hiding is reported). Added before BoardView's binding, so this one runs.
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (s, e) => Hide()));
            // A null or non-positive right value leaves the full width and keeps the toolbar's
            // packup and splitter.
            if (right > 0)
            {
                RootGrid.Margin = new Thickness(0, 0, right.Value, 0);
                RootGridMargin = RootGrid.Margin;
                this.boardview.toolbar.packup.Visibility = Visibility.Collapsed;
                this.boardview.toolbar.splitter.Visibility = Visibility.Collapsed;
            }
            if (parentHandle != null)
            {
                // SourceInitialized is the first point at which the window has a native handle.
                // The window is re-parented under the given handle, then stretched over the bounds
                // of the screen it lies on.
                this.SourceInitialized += (s, e) =>
                {
                    var handle = new WindowInteropHelper(this).Handle;
                    NativeMethods.SetParent(handle, new IntPtr(parentHandle.Value));
                    var bounds = Forms.Screen.FromHandle(handle).Bounds;
                    NativeMethods.SetWindowPos(handle, IntPtr.Zero, bounds.Left, bounds.Top, bounds.Width, bounds.Height, 0);
                };
            }
            this.IsVisibleChanged += OnIsVisibleChanged;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The IsLoaded check skips visibility changes that happen before the first load, so
            // only later hides are reported.
            if (this.IsLoaded && !this.IsVisible)
            {
                MemoryShareMessageHelper.SendMessage(MemoryShareMessageTypes.HideBlackboard);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        public void Show2()
        {
            if (RootGrid.Visibility != Visibility.Visible)
            {
                RootGrid.Visibility = Visibility.Visible;
            }
            Show();
            MemoryShareMessageHelper.SendMessage(MemoryShareMessageTypes.ShowBlackboard);
        }
    }
}
