/*
 * A message-box window that returns its outcome through Result, attaches itself to the currently
 * active window as owner when allowed, can be dragged by its mouse-down handler, and reactivates
 * the owner when closed.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Ralnebex.GroupDiscussion.Utils;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// WindowMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMessageBox : Window, INoticeWindow
    {
        /// <summary>
        /// Stays Cancel unless other code assigns it, so closing the window without a choice reads
        /// as Cancel.
        /// </summary>
        public MessageBoxResult Result = MessageBoxResult.Cancel;

        public WindowMessageBox()
        {
            InitializeComponent();

            try
            {
                 var activeWin= NoticeHelper.GetActiveWindow();
                // Windows that implement INonOwnerOfNoticeWindow are never used as owner; any
                // error while finding the active window is ignored.
                if (activeWin != null&&!(activeWin is INonOwnerOfNoticeWindow))
                {
                    Owner = activeWin;
                }
            }
            catch
            {
            }

            this.Closed += WindowMessageBox_Closed;
        }
        private void DragMove_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left button is not pressed, hence this check.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        private void WindowMessageBox_Closed(object sender, EventArgs e)
        {
            this.Owner?.Activate();
        }
    }
}
