/*
 * Starts the group-side desktop app. Main relaunches the process elevated when it is not running
 * as administrator, and refuses to start while a TeacherApp process exists. It then hands control
 * to SingleInstanceManager, which builds App, shows a GroupWindow and runs the WPF loop inside
 * OnStartup. Later launches only bring the existing main window forward. The App constructor
 * registers firewall entries, launches the updater, loads DXGI, initializes shared state and group
 * communication, and hooks three exception sources that log the innermost exception. On exit it
 * stops the player process and unloads DXGI.
 */
using GalaSoft.MvvmLight.Messaging;
using Ralnebex.GroupDiscussion.Common;
using Ralnebex.GroupDiscussion.ScreenShare;
using Ralnebex.GroupDiscussion.Views;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Microsoft.VisualBasic.ApplicationServices;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The constructor runs inside OnStartup's try block, so a throw from the unguarded steps
        /// below aborts startup and is logged there.
        /// </summary>
        public App()
        {

            // Firewall registration failures are logged and startup continues.
            try
            {
                IPHelper.NetFwAddAppsPolicy2(AppDomain.CurrentDomain.FriendlyName, Environment.ProcessPath);
                // The second entry points at an executable expected directly in the base
                // directory.
                IPHelper.NetFwAddAppsPolicy2("odinscreensender", AppDomain.CurrentDomain.BaseDirectory + "odinscreensender.exe");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            StartUpdateApp();

            RalnebexShared.LoadDXGI();
            RalnebexGroupDiscussion.Initialize();
            Logger.Info("小组端启动");
            Communication.InitGroup();
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            //捕获task异常
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException; ;
            //捕获当前域
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException; ;

            Exit += App_Exit;
        }

        private void StartUpdateApp()
        {
            try
            {
                // The updater sits one level above the app folder. For a base directory like
                // C:\A\B\, GetParent yields C:\A\B and its Parent C:\A, giving C:\A\Update.exe.
                var updatePath = System.IO.Path.Combine(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName, "Update.exe");
                Logger.Info("更新程序：" + updatePath);
                // The existing-process check uses the name without extension ("Update"). The
                // updater is told which app started it and is requested elevated through runas.
                if (ProcessHelper.IsExistProcess(System.IO.Path.GetFileNameWithoutExtension(updatePath)) == false)
                {
                    Logger.Info("启动更新程序");
                    var info = new ProcessStartInfo
                    {
                        FileName = updatePath,
                        WorkingDirectory = System.IO.Path.GetDirectoryName(updatePath),
                        Arguments = "GroupApp",
                        Verb = "runas"//UAC
                    };
                    Process.Start(info);
                }
                else
                {
                    Logger.Info("更新程序已启动");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                // The player is stopped before DXGI is unloaded. Any failure is logged and exit
                // proceeds.
                GroupProcessHelper.KillPlayer("Ralnebex.GroupDiscussion.Player");
                RalnebexShared.UnLoadDXGI();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        private void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;

            // Only the innermost exception is logged, so outer wrapper messages are lost. A
            // non-Exception object leaves ex null, and null is logged.
            while (ex?.InnerException != null)
            {
                ex = ex.InnerException;
            }
            Logger.Error(ex);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Marking the exception observed stops the runtime from treating it as unhandled.
            e.SetObserved();
            Exception ex = e.Exception;

            while (ex?.InnerException != null)
            {
                ex = ex.InnerException;
            }
            Logger.Error(ex);
        }
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Setting Handled keeps the UI dispatcher running instead of letting the exception
            // terminate the app.
            e.Handled = true;
            Exception ex = e.Exception;

            while (ex?.InnerException != null)
            {
                ex = ex.InnerException;
            }
            Logger.Error(ex);
        }
    }


    internal class Program
    {
        /// <summary>
        /// WPF requires the entry thread to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            //以管理员身份重新启动
            if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                // If the user declines the UAC prompt, Process.Start throws and this copy simply
                // exits. On success it also exits, leaving the elevated copy. Command-line
                // arguments are not forwarded.
                var info = new ProcessStartInfo();
                info.UseShellExecute = true;
                info.WorkingDirectory = Environment.CurrentDirectory;
                info.FileName = Process.GetCurrentProcess().MainModule.FileName;
                info.Verb = "runas";
                try
                {
                    Process.Start(info);
                }
                catch
                {
                    return;
                }
                return;
            }

            //不能与教师端同时运行
            if (ProcessHelper.IsExistProcess("TeacherApp"))
            {
                MessageBox.Show("教师端已在运行", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            SingleInstanceManager manager = new SingleInstanceManager();
            // Run blocks for the life of the application.
            manager.Run(args);
        }
    }

    public class SingleInstanceManager : WindowsFormsApplicationBase
    {
        App App;

        public SingleInstanceManager()
        {
            // The helper captures this thread's dispatcher before any view model needs it.
            GalaSoft.MvvmLight.Threading.DispatcherHelper.Initialize();

            // With single-instance mode on, a second launch signals this one and
            // OnStartupNextInstance runs here instead.
            this.IsSingleInstance = true;
        }
        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            try
            {
                base.OnStartup(e); ;

                this.App = new App();
                App.InitializeComponent();

                //防止第一次进入窗体黑屏，第二次进入才能窗体内容显示
                var window = new GroupWindow();
                window.Hide();
                window.Show();

                // App.Run blocks until the WPF app shuts down, so everything after it runs at
                // exit.
                this.App.Run();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

            }
            // Returning false stops the base class from continuing its own startup once WPF has
            // finished.
            return false;
        }


        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            try
            {
                base.OnStartupNextInstance(eventArgs);
                // This activates whichever window WPF holds as MainWindow. A null MainWindow
                // throws, and the exception is logged.
                Application.Current.MainWindow.Activate();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }

    class ShowTimerHandler :
        IDistributedEventHandler<Timer.ShowTimerEto>,
        IEventHandler
    {
        /// <summary>
        /// The handler only logs the received time and completes synchronously.
        /// </summary>
        public async Task HandleEventAsync(Timer.ShowTimerEto eventData)
        {
            Logger.Debug("Handle ShowTimer");
            Logger.Debug($"{eventData.Time}");
            await Task.FromResult(0);
        }
    }
}
