/*
 * Registers the teacher's main and toolbar view models in the SimpleIoc container and gives
 * bindings the container's shared instance of each, so every binding to Main or DesktopToolbar
 * sees the same object.
 */
using GalaSoft.MvvmLight.Ioc;

namespace Ralnebex.GroupDiscussion.ViewModels
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<DesktopToolbarViewModel>();
        }

        public MainViewModel Main
        {
            get
            {
                return SimpleIoc.Default.GetInstance<MainViewModel>();
            }
        }

        public DesktopToolbarViewModel DesktopToolbar
        {
            get
            {
                return SimpleIoc.Default.GetInstance<DesktopToolbarViewModel>();
            }
        }

        /// <summary>
        /// Called on exit: the toolbar view model stops the blackboard it started.
        /// </summary>
        public static void Cleanup()
        {
            // Checks creation first so that exit never builds a toolbar view model only to clean
            // it up.
            if (SimpleIoc.Default.ContainsCreated<DesktopToolbarViewModel>())
            {
                SimpleIoc.Default.GetInstance<DesktopToolbarViewModel>().Cleanup();
            }
        }
    }
}
