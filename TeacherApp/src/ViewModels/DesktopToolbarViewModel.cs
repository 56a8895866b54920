/*
 * Backs the desktop toolbar with commands that mostly publish events on an in-process bus. The
 * events open annotation, the blackboard, the screen recorder, the snipping tool and the cast
 * screen. The timer and the same-screen broadcast also send events to other clients over a
 * distributed bus. Construction starts the blackboard and subscribes the cast-screen handler, and
 * Cleanup stops the blackboard. The broadcast toggle shares IsSameScreenChecked and a one-second
 * lockout flag, and it finds the main window by searching the application's open windows.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Ralnebex.GroupDiscussion.Blackboard;
using Ralnebex.GroupDiscussion.Contracts.ScreenShare;
using Ralnebex.GroupDiscussion.EventHandlers;
using Ralnebex.GroupDiscussion.Models;
using Ralnebex.GroupDiscussion.ScreenShare;
using Ralnebex.GroupDiscussion.Timer;
using Ralnebex.GroupDiscussion.Views;
using System.Linq;
using System.Windows;

namespace Ralnebex.GroupDiscussion.ViewModels
{
    public class DesktopToolbarViewModel : ViewModelBase
    {


        /// <summary>
        /// In-process bus used by every toolbar command except the main-window, settings and
        /// same-screen ones, and by the constructor and Cleanup.
        /// </summary>
        private readonly ILocalEventBus _localEventBus;
        /// <summary>
        /// Injected view model, read for ShowFullWin, ShowType and IsNoActiveSoft. OnShowSameScreen
        /// instead uses a local of the same name taken from the window's DataContext.
        /// </summary>
        private readonly MainViewModel mainViewModel;
        /// <summary>
        /// True while this toolbar's broadcast is running. OnShowSameScreen reads it to choose
        /// between stopping and starting.
        /// </summary>
        private bool _IsSameScreenChecked;
        /// <summary>
        /// The label for the same-screen broadcast toggle button.
        /// </summary>
        private string _sameScreenButtonContent = "同屏";
        private RelayCommand _showAnnotationCommand;
        private RelayCommand _showBlackboardCommand;
        private RelayCommand _showScreenRecorderCommand;
        private RelayCommand _showSnippingToolCommand;
        /// <summary>
        /// The single timer window, or null when none is open. Its Closed handler resets it to
        /// null.
        /// </summary>
        private TimeWindow timeWindow;
        private RelayCommand _showTimeToolCommand;
        /// <summary>
        /// Reaches other clients. It carries timer changes, RadioEto and ReScreenShareEto.
        /// </summary>
        private IDistributedEventBus distributedEventBus;

        public bool IsSameScreenChecked
        {
            get
            {
                return _IsSameScreenChecked;
            }

            set
            {
                // MvvmLight's Set raises PropertyChanged only when the value actually changes.
                Set(() => IsSameScreenChecked, ref _IsSameScreenChecked, value);
            }
        }

        public string SameScreenButtonContent
        {
            get
            {
                return _sameScreenButtonContent;
            }

            set
            {
                // Unlike Set above, this raises PropertyChanged even when the new text equals the
                // old.
                _sameScreenButtonContent = value; RaisePropertyChanged("SameScreenButtonContent");
            }
        }

        /// <summary>
        /// Opening annotation or the blackboard also collapses the toolbar through the event bus.
        /// </summary>
        public RelayCommand ShowAnnotationCommand
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                return _showAnnotationCommand
                    ?? (_showAnnotationCommand = new RelayCommand(
                                          () =>
                                          {
                                              _localEventBus.Publish(new ShowAnnotationEto { });
                                              // Published after the show event, so the toolbar
                                              // collapses once the tool has been requested.
                                              _localEventBus.Publish(new CollapseDesktopToolbarEto { });
                                          }));
            }
        }

        public RelayCommand ShowBlackboardCommand
        {
            get
            {
                return _showBlackboardCommand
                    ?? (_showBlackboardCommand = new RelayCommand(
                                          () =>
                                          {
                                              _localEventBus.Publish(new ShowBlackboardEto { });
                                              _localEventBus.Publish(new CollapseDesktopToolbarEto { });
                                          }));
            }
        }

        public RelayCommand ShowScreenRecorderCommand
        {
            get
            {
                return _showScreenRecorderCommand
                    ?? (_showScreenRecorderCommand = new RelayCommand(
                                          () =>
                                          {
                                              // Unlike annotation and blackboard, this leaves the
                                              // toolbar expanded.
                                              _localEventBus.Publish(new ShowScreenRecorderEto { });
                                          }));
            }
        }

        public RelayCommand ShowSnippingToolCommand
        {
            get
            {
                return _showSnippingToolCommand
                    ?? (_showSnippingToolCommand = new RelayCommand(
                                          () =>
                                          {
                                              // The button text is shown in the snipping tool only
                                              // when the main window is not full-screen.
                                              _localEventBus.Publish(new ShowSnippingToolEto { BtnTextVisibility = !mainViewModel.ShowFullWin });
                                          }));
            }
        }

        /// <summary>
        /// Keeps one timer window alive. It is recreated after it closes, and otherwise just
        /// activated. Each TimerChanged is forwarded to the other clients over the distributed bus.
        /// </summary>
        public RelayCommand ShowTimeToolCommand
        {
            get
            {
                return _showTimeToolCommand
                    ?? (_showTimeToolCommand = new RelayCommand(
                                          () =>
                                          {
                                              // For an existing window, Activate runs in the else
                                              // branch below as well, so a hidden window is
                                              // activated twice in one run.
                                              if (timeWindow != null && !timeWindow.IsVisible)
                                              {
                                                  timeWindow.Activate();
                                              }
                                              if (timeWindow == null)
                                              {
                                                  timeWindow = new TimeWindow();
                                                  // Owned windows stay above their owner and close
                                                  // when it closes.
                                                  timeWindow.Owner = Application.Current.MainWindow;
                                                  timeWindow.timecontrol.TimerChanged += s =>
                                                  {
                                                      // Each timer change s is sent as a ShowTimerEto. The
                                                      // returned task is not awaited, so the handler
                                                      // returns at once.
                                                      distributedEventBus.PublishAsync<ShowTimerEto>(s);
                                                  };
                                                  timeWindow.Closed += (s, e) =>
                                                  {
                                                      // Clearing the field makes the next command run
                                                      // build a fresh window instead of activating a
                                                      // closed one.
                                                      timeWindow = null;
                                                  };
                                                  timeWindow.Show();
                                              }
                                              else
                                              {
                                                  timeWindow.Activate();
                                              }


                                          }));
            }
        }

        public DesktopToolbarViewModel(ILocalEventBus localEventBus, IDistributedEventBus DistributedEventBus, MainViewModel mainViewModel)
        {
            _localEventBus = localEventBus;
            distributedEventBus = DistributedEventBus;
            this.mainViewModel = mainViewModel;
            // The blackboard service is started when this view model is built and stopped in
            // Cleanup.
            _localEventBus.Publish(new StartBlackboardEto { });
            // Field initializers run before the constructor body, so _ShowCastScreenHandler is
            // already created when it is subscribed here.
            _localEventBus.Subscribe<ShowCastScreenEto>(_ShowCastScreenHandler);

        }

        private EventHandlers.ShowCastScreenEtoHandler _ShowCastScreenHandler = new ShowCastScreenEtoHandler();

        public override void Cleanup()
        {
            // The counterpart of the StartBlackboardEto published in the constructor.
            _localEventBus.Publish(new StopBlackboardEto { });
        }

        private RelayCommand<object> _showSameScreenCommand;
        /// <summary>
        /// Debounces the same-screen command. After each run it stays false for 1 second and then
        /// resets on a timer thread.
        /// </summary>
        private bool CanExcute = true;
        /// <summary>
        /// 同屏
        /// </summary>
        public RelayCommand<object> ShowSameScreenCommand
        {
            get
            {
                if (_showSameScreenCommand == null)
                {
                    // The canExecute delegate binds to the LazyExcute overload that takes an
                    // object and returns bool. The parameterless overload only starts the lockout.
                    _showSameScreenCommand = new RelayCommand<object>(OnShowSameScreen, LazyExcute);
                }
                return _showSameScreenCommand;
            }


        }

        /// <summary>
        /// Only the command's can-execute check reads the flag. The timer does not raise
        /// CanExecuteChanged, so the button state refreshes only when WPF requeries.
        /// </summary>
        private bool LazyExcute(object arg)
        {
            return CanExcute;
        }

        private void LazyExcute()
        {
            // Each run creates its own timer. With no synchronizing object set, Elapsed runs on a
            // thread-pool thread.
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Interval = 1000;
            timer.Elapsed += (s, e) =>
            {
                // Stopping inside Elapsed makes the timer fire only once.
                timer.Stop();
                CanExcute = true;
            };
            timer.Start();
            // Set after Start, but Elapsed cannot fire for 1000 ms. Example: a click at t=0 sets
            // false now and true at about t=1s.
            CanExcute = false;
        }

        /// <summary>
        /// Toggles the broadcast. Stopping sends an empty address and then asks every known client
        /// to share its screen again. Starting sends the RTSP address and clears each address shown
        /// in the list.
        /// </summary>
        private async void OnShowSameScreen(object obj)
        {
            // Called before either branch, so even a run that throws holds the command for one
            // second.
            LazyExcute();
            if (IsSameScreenChecked)
            {
                try
                {
                    // The local share stops before clients are told the broadcast has ended.
                    CustomFun.StopScreenShare();

                    // An empty Address and ClientId tell every client that the broadcast has ended.
                    await distributedEventBus.PublishAsync(new RadioEto { Address = "", ClientId = "" });
                    // Searches the open windows for the first MainWindow and stops after it.
                    foreach (Window item in Application.Current.Windows)
                    {
                        if (item is MainWindow mainWindow)
                        {
                            // A local that hides the field. If the DataContext is not a
                            // MainViewModel, `as` yields null, the next line throws, and the catch
                            // clears the flag.
                            MainViewModel mainViewModel = mainWindow.DataContext as MainViewModel;

                            // ToList iterates over a copy of the client entries, so the loop is
                            // unaffected if the source changes during the awaits. Key is sent as
                            // ClientId and Value as IP.
                            foreach (var item1 in mainViewModel.GetClientlst().ToList())
                            {
                                // The messages are awaited one at a time, so each client's request
                                // goes out only after the previous publish completes.
                                await distributedEventBus.PublishAsync(new ReScreenShareEto { IP = item1.Value, ClientId = item1.Key });

                            }
                            // Undoes the minimize done when the broadcast started.
                            mainWindow.WindowState = WindowState.Maximized;
                            break;
                        }

                    }
                    // The catch also clears the flag, so a stop attempt always leaves the toggle
                    // off, even if some clients were not notified.
                    IsSameScreenChecked = false;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);
                    IsSameScreenChecked = false;
                }

            }
            else
            {

                string localip = "";
                // Takes the last connected adapter that is not on 192.168.137.x, a range kept out
                // of the broadcast here. If none matches, localip stays empty.
                foreach (var item in NetWorkHelper.GetNetWorks())
                {
                    if (item.IsConnect && !item.IP.StartsWith("192.168.137"))
                    {
                        localip = item.IP;
                    }
                }
                var liveMediaAddress = "rtsp://" + localip + ":" + 51888 + "/" + "stream" + 0;
                try
                {
                    // The share starts on the chosen address before that address is announced, so
                    // clients are not sent an address with no stream behind it.
                    CustomFun.StartScreenShare(localip);
                    // A non-empty Address with an empty ClientId marks the start, the counterpart
                    // of the empty pair sent on stop.
                    await distributedEventBus.PublishAsync(new RadioEto { Address = liveMediaAddress, ClientId = "" });
                    foreach (Window item in Application.Current.Windows)
                    {
                        if (item is MainWindow mainWindow)
                        {
                            // Clears the address of every entry in the first MainWindow's list. A
                            // null DataContext cast throws here and is caught.
                            foreach (var item1 in (mainWindow.DataContext as MainViewModel).AddressList)
                            {
                                item1.Address = "";
                            }
                            // Minimized while broadcasting. The stop branch maximizes it again.
                            mainWindow.WindowState = WindowState.Minimized;
                            break;
                        }

                    }
                    // Set only once the share has started and the address has been sent. If either
                    // throws, the flag stays false.
                    IsSameScreenChecked = true;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);
                    IsSameScreenChecked = false;
                }
            }
        }

        /// <summary>
        /// Initial group label. The GroupNumber setter raises PropertyChanged even when unchanged.
        /// </summary>
        private string _groupNumber = "0组";

        public string GroupNumber
        {
            get
            {
                return _groupNumber;
            }

            set
            {
                _groupNumber = value; RaisePropertyChanged("GroupNumber");
            }
        }

        private RelayCommand<object> _showMainWinCommand;
        /// <summary>
        /// 显示主窗
        /// </summary>
        public RelayCommand<object> ShowMainWinCommand
        {
            get
            {
                if (_showMainWinCommand == null)
                {
                    // Created without a canExecute delegate, so the command is always enabled.
                    _showMainWinCommand = new RelayCommand<object>(OnShowMainWin);
                }
                return _showMainWinCommand;
            }
        }

        private void OnShowMainWin(object obj)
        {
            try
            {
                // Only ShowType 1 toggles the main window between minimized and maximized.
                if (mainViewModel.ShowType == 1)
                {

                    // Unlike the other lookups, this has no break, so every open MainWindow is
                    // toggled.
                    foreach (Window item in Application.Current.Windows)
                    {
                        if (item is MainWindow mainWindow)
                        {
                            // Only Minimized becomes Maximized. Normal and Maximized both become
                            // Minimized. Example: a Normal window is minimized by one click and
                            // maximized by the next.
                            mainWindow.WindowState = mainWindow.WindowState == WindowState.Minimized ? WindowState.Maximized : WindowState.Minimized;
                            if (mainWindow.WindowState == WindowState.Maximized)
                            {
                                // Activated only after a restore, so it comes to the front.
                                mainWindow.Activate();
                            }
                        }

                    }
                }
            }
            catch (System.Exception ex) { Logger.Error(ex); }
        }

        private RelayCommand _showSetWindowCommand;
        /// <summary>
        /// 显示设置窗口
        /// </summary>
        public RelayCommand ShowSetWindowCommand
        {
            get
            {
                if (_showSetWindowCommand == null)
                {
                    _showSetWindowCommand = new RelayCommand(OnShowSetWindow);
                }
                return _showSetWindowCommand;
            }
        }

        private void OnShowSetWindow()
        {
            // A new modal window is built each time. ShowDialog blocks this command until it
            // closes, and no owner is set.
            TeacherSetWindow setWindow = new TeacherSetWindow();
            setWindow.ShowDialog();
        }

        private RelayCommand _ShowCastScreenCommand;
        /// <summary>
        /// 无线推送，以第一个MainWindow为所有者
        /// </summary>
        public RelayCommand ShowCastScreenCommand
        {
            get
            {
                return _ShowCastScreenCommand
                    ?? (_ShowCastScreenCommand = new RelayCommand(
                                          () =>
                                          {
                                              // Uses the first MainWindow as owner if one exists,
                                              // and otherwise falls back to
                                              // Application.Current.MainWindow.
                                              Window OwnerWin = Application.Current.MainWindow;
                                              foreach (Window item in Application.Current.Windows)
                                              {
                                                  // An exact type comparison, so a subclass of
                                                  // MainWindow would not match, unlike the `is` checks
                                                  // used in OnShowSameScreen.
                                                  if (item.GetType() == typeof(MainWindow))
                                                  {
                                                      OwnerWin = item;
                                                      break;
                                                  }

                                              }
                                              // Handled by the ShowCastScreenEtoHandler subscribed
                                              // in the constructor.
                                              _localEventBus.Publish(new ShowCastScreenEto { OwnerWindow = OwnerWin });
                                          }));
            }
        }

        /// <summary>
        /// 是否激活
        /// </summary>
        /// <returns></returns>
        private bool CanExecuteActive()
        {
            // When the software is not activated, this blocks on a modal notice owned by the first
            // MainWindow, or by the application's main window if none is found, and then returns
            // false. Otherwise it returns true without showing anything.
            if (mainViewModel.IsNoActiveSoft)
            {
                Window MainWin = Application.Current.MainWindow;
                foreach (Window item in Application.Current.Windows)
                {
                    if (item.GetType() == typeof(MainWindow))
                    {
                        MainWin = item;
                        break;
                    }

                }
                Window window = new MessageBoxUI("软件未激活！限制功能使用！", Visibility.Collapsed, false) { Owner = MainWin };
                window.ShowDialog();
            }

            // Reads the flag again after the dialog, so the result reflects its value once the
            // notice has closed.
            return !mainViewModel.IsNoActiveSoft;
        }
    }
}
