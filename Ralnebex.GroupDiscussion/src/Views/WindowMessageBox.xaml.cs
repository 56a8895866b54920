/*
 * Code-behind for the modal notice box that NoticeHelper shows. The constructor makes the window
 * returned by NoticeHelper.GetActiveWindow its Owner, and on close the box reactivates that owner.
 * Confirm reads Result after ShowDialog returns.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Utils;
using RalvoLia.ViewModel;

namespace Ralnebex.GroupDiscussion.Views
{
    public partial class WindowMessageBox : Window, INoticeWindow
    {
        /// <summary>
        /// 获取和设置本消息盒的点击结果
        /// </summary>
        public MessageBoxResult Result = MessageBoxResult.Cancel;

        public WindowMessageBox()
        {
            InitializeComponent();

            try
            {
                var activeWindow = NoticeHelper.GetActiveWindow();

                if (activeWindow != null)
                {
                    // Windows implementing INonOwnerOfNoticeWindow are not made owners, so the box
                    // then has no Owner. An exception while setting Owner is swallowed, and the
                    // box opens unowned.
                    if (!(activeWindow is INonOwnerOfNoticeWindow))
                    {
                        this.Owner = activeWindow;
                    }
                }
            }
            catch
            {
                //禁止在仅初始化 XAML 后将窗口设置为模式对话框的 Owner。使此窗口为模式的顶层窗口更改为其 Owner.
            }

            Closed += WindowMessageBox_Closed;
        }

        private void DragMove_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
               this.DragMove();
            }
        }

        void WindowMessageBox_Closed(object sender, EventArgs e)
        {
            // Returns focus to the owner window after the box closes; with no owner, nothing
            // happens.
            Owner?.Activate();
        }
    }
}
