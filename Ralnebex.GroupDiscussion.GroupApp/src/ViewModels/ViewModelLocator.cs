/*
 * Registers the main and timer view models in the SimpleIoc container on construction and exposes
 * them for binding; each getter returns the container's shared default instance rather than a new
 * one.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;

namespace Ralnebex.GroupDiscussion.ViewModels
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<TimerViewModel>();
        }

        public MainViewModel Main
        {
            get
            {
                return SimpleIoc.Default.GetInstance<MainViewModel>();
            }
        }

        public TimerViewModel Timer
        {
            get
            {
                return SimpleIoc.Default.GetInstance<TimerViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
