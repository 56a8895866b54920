/*
 * Runs the blackboard as a single instance. Startup reads command-line switches to parent, narrow
 * and show the board and annotation windows, then starts listening on MemoryShareMessageHelper.
 * Each incoming message is run on the UI thread and dispatched by flag to show or hide either
 * window, or to shut down. The windows send their own show and hide reports through the same
 * helper.
 */
using Ralnebex.GroupDiscussion.Blackboard.Models;
using Ralnebex.GroupDiscussion.Blackboard.ViewModels;
using Ralnebex.GroupDiscussion.Blackboard.Views;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private static readonly ILogger _logger = Logger.GetLogger();
        /// <summary>
        /// Kept in a field for the life of the process, so the named mutex stays owned.
        /// </summary>
        private Mutex _mutex;
        private const string _mutexName = "Ralnebex.GroupDiscussion.Blackboard";
        private AnnotationWindow _annotationWindow;
        private BlackboardWindow _blackboardWindow;

        static App()
        {
            Logger.Initialize(true);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Asks for initial ownership. If the named mutex already exists, createdNew is false,
            // and this launch exits with code 1 before any window is built.
            _mutex = new Mutex(true, _mutexName, out var createdNew);
            if (!createdNew)
            {
                _logger.Info("已启动");
                Environment.Exit(1);
                return;
            }
            _logger.Info($"启动 " + string.Join(" ", e.Args));
            new Cynebex.Drawing.RalnebexInkCanvas();
            Cynebex.Drawing.Common.Utility.AppConfigHelper.Config.IsTeaching = true;

            // The value of --h=<n> goes to the board as its parent window handle, and --r=<n> as a
            // right margin. Either one is null when it is absent or malformed.
            var left = GetArg(e.Args, "--h");
            var right = GetArg(e.Args, "--r");

            _blackboardWindow = new BlackboardWindow(left, right);
            _blackboardWindow.Show();
            // A null value compares as false here. So Show2, with its ShowBlackboard report, runs
            // only for a positive --h value or when --b is given.
            if (left > 0)
            {
                _blackboardWindow.Show2();
            }

            if (e.Args.Contains("--a"))
            {
                _annotationWindow = new AnnotationWindow();
                _annotationWindow.Show();
            }
            if (e.Args.Contains("--b"))
            {
                _blackboardWindow.Show2();
            }

            // The handler touches windows, so Dispatcher.Invoke runs it on the UI thread whichever
            // thread raises the event.
            MemoryShareMessageHelper.MessageReceived += (sender, args) => Dispatcher.Invoke(() => OnMessageReceived(sender, args));

            MemoryShareMessageHelper.StartAsync();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            MemoryShareMessageHelper.Stop();
            ViewModelLocator.Cleanup();
            _logger.Info("退出");
        }

        private void OnMessageReceived(object sender, MemoryShareMessageTypes e)
        {
            _logger.Debug($"接收消息：{e}");
            // The flags are tested in this fixed order, and only the first match is acted on. For
            // example, a message combining ShowAnnotation and Exit only opens the annotation
            // window.
            if ((MemoryShareMessageTypes.ShowAnnotation & e) == MemoryShareMessageTypes.ShowAnnotation)
            {
                _logger.Debug("打开批注");
                // A closed WPF window cannot be shown again, so a new one is built once the old
                // one is no longer loaded.
                if (_annotationWindow == null || !_annotationWindow.IsLoaded)
                {
                    _annotationWindow = new AnnotationWindow();
                }
                _annotationWindow.Show();
                if (_blackboardWindow?.DataContext is BoardViewModel vm)
                {
                    vm.ToolbarVisible = false;
                }
                _annotationWindow.Closing += (s, args) =>
                {
                    if (_blackboardWindow?.DataContext is BoardViewModel boardVm)
                    {
                        boardVm.ToolbarVisible = true;
                    }
                };
            }
            else if ((MemoryShareMessageTypes.HideAnnotation & e) == MemoryShareMessageTypes.HideAnnotation)
            {
                _logger.Debug("关闭批注");
                _annotationWindow?.Close();
            }
            else if ((MemoryShareMessageTypes.ShowBlackboard & e) == MemoryShareMessageTypes.ShowBlackboard)
            {
                _logger.Debug("打开黑板");
                if (_blackboardWindow.WindowState != WindowState.Maximized)
                {
                    _blackboardWindow.WindowState = WindowState.Maximized;
                }
                // This runs inside Dispatcher.Invoke, so FromCurrentSynchronizationContext puts
                // the delayed Topmost reset back on the UI thread.
                _blackboardWindow.Topmost = true;
                _blackboardWindow.Show2();
                // 解决挡住了Teacher Tools的问题，现象到时老师工具栏消失的问题
                Task.Delay(1000).ContinueWith(_ => _blackboardWindow.Topmost = false, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else if ((MemoryShareMessageTypes.HideBlackboard & e) == MemoryShareMessageTypes.HideBlackboard)
            {
                _logger.Debug("隐藏黑板");
                _blackboardWindow?.Hide();
            }
            else if ((MemoryShareMessageTypes.Exit & e) == MemoryShareMessageTypes.Exit)
            {
                _logger.Debug("退出系统");
                _annotationWindow?.Close();
                // BlackboardWindow cancels every close, so the board stays open here, and Shutdown
                // is what ends the application.
                _blackboardWindow?.Close();
                Current.Shutdown();
            }
        }

        /// <summary>
        /// Returns the integer after '=' in the first argument that starts with name, ignoring
        /// case; for example, "--r=120" gives 120. It returns null when nothing matches, when there
        /// is no '=', when there is more than one (as in "--r=1=2"), or when the value is not an
        /// integer.
        /// </summary>
        private int? GetArg(string[] args, string name)
        {
            var arg = args.FirstOrDefault(x => x.StartsWith(name, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(arg))
            {
                var splits = arg.Split('=');
                if (splits.Length == 2 && int.TryParse(splits[1], out var height))
                {
                    return height;
                }
            }
            return null;
        }
    }
}
