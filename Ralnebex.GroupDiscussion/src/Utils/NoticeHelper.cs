/*
 * Shows notices on the WPF UI thread in three ways: a transient message placed in a window's
 * messageHost element, a modal alert queued to the dispatcher, and a modal confirm that blocks its
 * caller. GetActiveWindow picks the window that notices attach to. It skips windows that are
 * themselves notices (INoticeWindow), so a notice is owned by the window beneath it.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Views;
using RalvoLia.ViewModel;

namespace Ralnebex.GroupDiscussion.Utils
{
    public static class NoticeHelper
    {
        /// <summary>
        /// 控制等待框的显示
        /// </summary>
        private static bool _isShowLoading;

        /// <summary>
        /// 控制等待框的显示
        /// </summary>
        private static bool _isShowLoading2;

        /// <summary>
        /// 弹出一条消息,并自动消失
        /// </summary>
        /// <param name="message">消息文本</param>
        public static void Message(string message)
        {
            // The task only hops back to the UI dispatcher, so Message returns at once. If no
            // window or no element named messageHost is found, the message is silently dropped.
            Task.Factory.StartNew(() => DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                var win = GetActiveWindow();

                if (win == null)
                {
                    return;
                }
               
                var host = win.FindName("messageHost") as FrameworkElement;

                if (host == null)
                {
                    return;
                }
                
                var viewModel = new WindowNoticeViewModel() { Message = message };
                host.DataContext = viewModel;
                viewModel.ClearMessageDelay();
            }));
        }

        public static void Alert(string message, string caption = "系统提示")
        {
            // RunAsync queues the dialog and returns before it is shown or closed, so Alert gives
            // the caller no result.
            DispatcherHelper.RunAsync(
                () =>
                {
                    var viewModel = new WindowNoticeViewModel() { Message = message, YesButtonText = "确定", Caption = caption };
                    var msgBox = new WindowMessageBox() { DataContext = viewModel };
                    msgBox.ShowDialog();
                });
        }

        /// <summary>
        /// Runs on the calling thread and blocks in ShowDialog. Yes maps to true and No to false;
        /// any other Result, including the Cancel that WindowMessageBox starts with when it is
        /// closed without a button, maps to null.
        /// </summary>
        public static bool? Confirm(string message, string caption = "系统提示",string yesButtonText="确定",string noButtonText=null,string cancelButtonText= "取消")
        {
            var viewModel = new WindowNoticeViewModel() { Message = message, YesButtonText=yesButtonText,NoButtonText= noButtonText, CancelButtonText = cancelButtonText, Caption = caption };
            var msgBox = new WindowMessageBox() { DataContext = viewModel };
            msgBox.ShowDialog();

            switch (msgBox.Result)
            {
                case MessageBoxResult.Yes:
                    return true;
                case MessageBoxResult.No:
                    return false;
                default:
                    return default(bool?);
            }
        }
        
        /// <summary>
        /// 获取活动的窗口
        /// </summary>
        /// <returns>如果未能找到最佳的窗口,则返回 null</returns>
        internal static Window GetActiveWindow()
        {
            var activeWindow = Application.Current.Windows.OfType<Window>().Where(x => x.IsActive).FirstOrDefault();

            if (activeWindow == null)
            {
                return Application.Current.MainWindow;
            }

            // When a notice window is active, its Owner, or else the main window, is returned
            // instead, so a new notice is not stacked onto another notice.
            if (activeWindow is INoticeWindow)
            {
                if (activeWindow.Owner != null)
                {
                    return activeWindow.Owner;
                }
                return Application.Current.MainWindow;
            }
           return activeWindow;
        }
    }
}
