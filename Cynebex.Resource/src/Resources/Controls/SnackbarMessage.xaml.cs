/*
 * Shows string messages sent through the MVVM Light messenger with the token Message as Material
 * Design snackbar notifications. The control listens only while loaded and unregisters on unload,
 * and each message is marshalled to the UI thread and then enqueued.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// SnackbarMessage.xaml 的交互逻辑
    /// </summary>
    public partial class SnackbarMessage : UserControl
    {
        public SnackbarMessage()
        {
            InitializeComponent();
            // DispatcherHelper must be initialized before CheckBeginInvokeOnUI in HandleMessage
            // can reach the UI thread.
            GalaSoft.MvvmLight.Threading.DispatcherHelper.Initialize();
            // The queue is created with a 200 ms TimeSpan.
            snackbarMessageQueue.MessageQueue = new MaterialDesignThemes.Wpf.SnackbarMessageQueue(TimeSpan.FromMilliseconds(200));

            Loaded += (s, e) =>
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "Message", HandleMessage);
            };

            Unloaded += (s, e) =>
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);
            };
        }
        void HandleMessage(string message)
        {

            try
            {
                // The queue property belongs to a UI control, so it is read on the UI thread; the
                // enqueue itself runs on a separate task.
                GalaSoft.MvvmLight.Threading.DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    var _snackbarMessageQueue = this.snackbarMessageQueue.MessageQueue;
                    if (_snackbarMessageQueue != null)
                    {
                        System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            _snackbarMessageQueue.Enqueue(message);
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

    }
}
