using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.ViewModels;
using System;
using System.Windows;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// The teacher side. The buses, the MQTT broker and the UDP service are registered before the
    /// Locator resource builds the view models; the first window, DesktopToolbarWindow, is the
    /// main window.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            DispatcherHelper.Initialize();
            RalnebexShared.LoadDXGI();
            RalnebexGroupDiscussion.Initialize();
            Logger.Info("教师端启动");
            Communication.InitTeacher();
        }

        private void App_Exit(object sender, ExitEventArgs e)
        {
            ViewModelLocator.Cleanup();
            try
            {
                RalnebexShared.UnLoadDXGI();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
