/*
 * Shows loading overlays, short messages and modal alert and confirm boxes. Two separate loading
 * mechanisms share static state. Loading shows a WindowLoading as a modal dialog on the main UI
 * dispatcher after a delay, guarded by _windowLoading and _isShowLoading. LoadingThread shows a
 * topmost, maximized WindowLoading on its own STA thread and dispatcher, guarded by the second
 * pair of fields. CloseLoading ends with a call to CloseLoadingThread, so one close tears down
 * both, while Confirm blocks its caller until the box closes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cynebex.Resource.Resources.Controls;
using Cynebex.Resource.ViewModel;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Utils;

namespace Cynebex.Resource
{
    public static class NoticeHelper
    {
        /// <summary>
        /// The dialog created by Loading; it is non-null only while that dialog is open and is
        /// reset after ShowDialog returns.
        /// </summary>
        static WindowLoading _windowLoading;
        /// <summary>
        /// Set by Loading and cleared by CloseLoading. It is checked after the delay, so a close
        /// that arrives before the window appears cancels the show.
        /// </summary>
        static bool _isShowLoading;

        /// <summary>
        /// The same pair for LoadingThread. _windowLoading2 belongs to its own thread, so it is
        /// reached through its Dispatcher.
        /// </summary>
        static WindowLoading _windowLoading2;
        static bool _isShowLoading2;

        /// <summary>
        /// 等待界面
        /// </summary>
        /// <param name="message">正在加载提示文字</param>
        /// <param name="dueTime">超时为显示等待时间(单位毫秒)</param>
        /// <param name="isTopmost"></param>
        /// <returns></returns>
        public static LoadingService Loading(string message = "正在加载", int dueTime = 1000, bool isTopmost = false)
        {
            // Set before the early return, so a show still waiting on its delay sees the request
            // as live.
            _isShowLoading = true;

            //有正在加载的界面，修改提示文字
            if (_windowLoading != null)
            {
                // A dialog is already open: only its text changes, and no second window is
                // scheduled.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _windowLoading?.ShowMessage(message);
                });
                return new LoadingService();
            }

            // Runs the delay off the UI thread; the task is not awaited, so Loading returns at
            // once.
            Task.Factory.StartNew(async () =>
            {
                //延时显示
                if (dueTime > 0) await Task.Delay(dueTime);

                await DispatcherHelper.RunAsync(() =>
                {
                    // Both checks run on the UI thread after the delay. With dueTime 1000, a
                    // CloseLoading after 300 ms clears the flag and nothing is shown. If two
                    // Loading calls overlap during the delay, whichever task arrives second finds
                    // the window already set and returns.
                    if (!_isShowLoading) return;
                    if (_windowLoading != null) return;

                    _windowLoading = new WindowLoading
                    {
                        DataContext = new WindowNoticeViewModel {Message = message}
                    };

                    // Topmost mode removes the owner so the overlay is not tied to the main
                    // window; otherwise the main window owns it whenever an Application exists.
                    if (isTopmost)
                    {
                        _windowLoading.Topmost = true;
                        _windowLoading.Owner = null;
                    }
                    else if (System.Windows.Application.Current != null)
                    {
                        _windowLoading.Owner = System.Windows.Application.Current.MainWindow;
                    }
                    // Blocks in a nested message loop until the dialog closes, so the field is
                    // reset only after the window is gone and its owner has been reactivated.
                    _windowLoading.ShowDialog();
                    _windowLoading.Owner?.Activate();
                    _windowLoading = null;
                });

            });

            // Meant for using blocks: disposing it closes both loading windows.
            return new LoadingService();
        }

        /// <summary>
        /// 关闭等待界面
        /// </summary>
        public static void CloseLoading()
        {
            try
            {
                // Cleared before dispatching, so a show still waiting on its delay is cancelled
                // even when no window exists yet.
                _isShowLoading = false;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    try
                    {
                        _windowLoading?.Close();
                    }
                    catch { }
                });
                
            }
            catch { }
            // Always runs, so closing the dialog loading also ends any threaded loading window.
            CloseLoadingThread();
        }

        /// <summary>
        /// Handle that holds no state of its own. Close and Dispose both call CloseLoading, which
        /// ends whatever loading is showing, not only the one that returned this instance.
        /// </summary>
        public class LoadingService : IDisposable
        {
            public void Close()
            {
                NoticeHelper.CloseLoading();
            }

            public void Dispose()
            {
                Close();
            }
        }

        /// <summary>
        /// 线程 等待界面
        /// </summary>
        /// <param name="message">正在加载提示文字</param>
        /// <param name="dueTime">超时为显示等待时间(单位毫秒)</param>
        /// <returns></returns>
        public static void LoadingThread(string message = "正在加载", int dueTime = 1000)
        {
            // Set first, because the worker thread reads this flag to decide whether the request
            // is still live.
            _isShowLoading2 = true;
            try
            {
                if (_windowLoading2 != null)
                {
                    // Invoke is synchronous, so this call waits until the loading thread has
                    // updated the text.
                    _windowLoading2.Dispatcher.Invoke(() =>
                    {
                        _windowLoading2?.ShowMessage(message);
                    });
                    return;
                }

                var loadingThread = new System.Threading.Thread(() =>
                {
                    // Checked here and again after the window is built, because CloseLoadingThread
                    // may run during construction; the second check keeps a late close from
                    // leaving a window open.
                    if (!_isShowLoading2) return;
                    if (_windowLoading2 != null) return;

                    var windowLoading = new WindowLoading
                    {
                        DataContext = new WindowNoticeViewModel { Message = message },
                        Topmost = true,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        SizeToContent = SizeToContent.Manual,
                        WindowState = WindowState.Maximized
                    };

                    if (!_isShowLoading2) return;
                    if (_windowLoading2 != null) return;
                    _windowLoading2 = windowLoading;

                    _windowLoading2.Show();

                    // Runs this thread's message loop, which keeps the non-modal window responsive
                    // until CloseLoadingThread shuts that dispatcher down.
                    System.Windows.Threading.Dispatcher.Run();
                }){IsBackground = true};

                // WPF windows need an STA thread, and the apartment must be set before Start.
                loadingThread.SetApartmentState(ApartmentState.STA);
                loadingThread.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }


        }

        /// <summary>
        /// 关闭等待界面
        /// </summary>
        public static void CloseLoadingThread()
        {
            // Cleared first, so a worker still building its window gives up at its second check.
            _isShowLoading2 = false;
            try
            {
                if (_windowLoading2 == null) return;

                _windowLoading2.Dispatcher.Invoke(() =>
                {
                    // Inside Invoke the current dispatcher is the loading thread's own, so this
                    // shuts down the loop that LoadingThread started with Dispatcher.Run.
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.InvokeShutdown();

                    // The window is closed and the field reset in the same callback, on the thread
                    // that owns the window.
                    _windowLoading2.Close();
                    _windowLoading2 = null;
                });
            }
            catch { }
        }

        /// <summary>
        /// 显示消息，在主窗口 左上角
        /// </summary>
        /// <param name="message">消息内容</param>
        public static void Message(string message)
        {
            // Hops through a pool task and then onto the UI thread, so Message never blocks its
            // caller.
            Task.Factory.StartNew(() =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    var window = GetActiveWindow();
                    if (window == null) return;
                    // Only windows that declare an element named messageHost can show these
                    // messages; on any other window the message is silently dropped.
                    var host = window.FindName("messageHost") as FrameworkElement;
                    if (host == null) return;

                    // A fresh view model for each message. ClearMessageDelay later empties only
                    // this instance, so an older timer cannot clear a newer message that has since
                    // replaced DataContext.
                    var vm = new WindowNoticeViewModel { Message = message };
                    host.DataContext = vm;
                    vm.ClearMessageDelay();
                });
            });
        }


        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        public static void Alert(string message,string caption = "系统提示")
        {
            // Closes any loading overlays first, so the alert is not hidden behind or blocked by
            // them.
            CloseLoading();
            // Not awaited, so Alert returns before the user dismisses the box.
            DispatcherHelper.RunAsync(() =>
            {
                //MessageBox
                var messageBox = new WindowMessageBox
                {
                    DataContext = new WindowNoticeViewModel
                    {
                        Message = message,
                        YesButtonText = "确定",
                        Caption = caption
                    }
                };

                messageBox.ShowDialog();
            });
        }

        /// <summary>
        /// 确认对话框
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="caption">对话框标题</param>
        /// <param name="yesButtonText">确定按钮显示文字</param>
        /// <param name="noButtonText">不为null时显示[否]按钮，指定文字；为null不显示</param>
        /// <param name="cancelButtonText">不为null时显示[取消]按钮，指定文字；为null不显示</param>
        /// <returns>true 确定 false 否 null 取消</returns>
        public static bool? Confirm(string message, 
            string caption = "系统提示", 
            string yesButtonText = "确定",
            string noButtonText = null,
            string cancelButtonText = "取消")
        {
            //MessageBox
            var messageBox = new WindowMessageBox
            {
                DataContext = new WindowNoticeViewModel
                {
                    Message = message,
                    YesButtonText = yesButtonText,
                    NoButtonText = noButtonText,
                    CancelButtonText = cancelButtonText,
                    Caption = caption
                }
            };

            // Blocks the caller until a button command sets Result and closes the window.
            messageBox.ShowDialog();

            // Yes maps to true and No to false; Cancel, or any other value Result holds, maps to
            // null.
            switch (messageBox.Result)
            {
                case MessageBoxResult.Yes:
                    return true;
                case MessageBoxResult.No:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取当前活动的窗口
        /// </summary>
        /// <returns></returns>
        internal static Window GetActiveWindow()
        {
            // Without a WPF Application there is no window list, so the result is null.
            if (Application.Current == null) return null;

            // If several windows report IsActive, the first one in Application.Windows order wins.
            var activeWindow =
                Application.Current.Windows.OfType<Window>().Where(x => x.IsActive)
                    .FirstOrDefault();
            if (activeWindow == null)
            {
                return Application.Current.MainWindow;
            }
            // Notice windows are passed over in favour of their owner, or the main window if they
            // have none, so callers get the window the content belongs to.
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
