/*
 * A loading notice window that takes the active window as its owner, unless that window implements
 * INonOwnerOfNoticeWindow, and shows text through its view model.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Cynebex.Resource.ViewModel;
using Ralnebex.GroupDiscussion.Utils;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// WindowLoading.xaml 的交互逻辑
    /// </summary>
    public partial class WindowLoading : Window, INoticeWindow
    {
        public WindowLoading()
        {
            InitializeComponent();

            // Any exception while finding the owner is swallowed, so the window is still created,
            // only without an owner.
            try
            {
                Window window = NoticeHelper.GetActiveWindow();
                if (window != null && !(window is INonOwnerOfNoticeWindow))
                {
                    Owner = window;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The message is ignored when DataContext is not a WindowNoticeViewModel.
        /// </summary>
        public void ShowMessage(string message)
        {
            if (this.DataContext is WindowNoticeViewModel windowData)
            {
                windowData.Message = message;
            }
        }
    }
}
