/*
 * Shows a countdown from the distributed event bus, to which the constructor subscribes this view
 * model. Each ShowTimerEto event is applied on the UI dispatcher: the remaining time is formatted
 * as minutes and seconds, for example 90 seconds as "01:30", and TimerState is updated. Entering
 * Timeout while the main view model is connected and a time has been shown opens a modal notice
 * over the main window, closing any earlier one first.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Timer;
using Ralnebex.GroupDiscussion.Views;
using System.Threading.Tasks;
using System.Windows;

namespace Ralnebex.GroupDiscussion.ViewModels
{
    public class TimerViewModel : ViewModelBase, IDistributedEventHandler<ShowTimerEto>
    {
        private readonly IDistributedEventBus distributedEventBus;

        public TimerState TimerState
        {
            get => _TimerState;
            set
            {
                Set(() => TimerState, ref _TimerState, value);
                if (TimerState == TimerState.Timeout && ServiceLocator.Current.GetInstance<MainViewModel>().IsConnected && !string.IsNullOrEmpty(TimeSpan))
                {
                    MessageBoxUI?.Close();
                    MessageBoxUI = new MessageBoxUI("倒计时已经结束啦~", Visibility.Collapsed, false)
                    {
                        Owner = Application.Current.MainWindow
                    };
                    MessageBoxUI?.ShowDialog();
                }
            }
        }

        public string TimeSpan
        {
            get => _TimeSpan;
            set
            {
                Set(() => TimeSpan, ref _TimeSpan, value);
            }
        }

        private TimerState _TimerState = TimerState.Timeout;
        private string _TimeSpan = string.Empty;
        private MessageBoxUI MessageBoxUI = null;

        public TimerViewModel(IDistributedEventBus distributedEventBus)
        {
            this.distributedEventBus = distributedEventBus;
            this.distributedEventBus.Subscribe(this);
        }

        public async Task HandleEventAsync(ShowTimerEto eventData)
        {
            await DispatcherHelper.RunAsync(() =>
            {
                TimeSpan = eventData.Time.ToString(@"mm\:ss");
                // The Timeout check in the TimerState setter runs on every assignment, even an
                // unchanged one, so skipping equal states keeps repeated Timeout events from
                // reopening the notice.
                if (eventData.State != TimerState)
                {
                    TimerState = eventData.State;
                }
            });
        }
    }
}
