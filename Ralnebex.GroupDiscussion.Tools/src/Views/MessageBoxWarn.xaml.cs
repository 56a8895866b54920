/*
 * Warning dialog that shows a tip text and is owned by the given window, or by the application's
 * main window when none is passed. The confirm button returns a true dialog result, the close
 * button closes the dialog, and pressing on the border drags the window.
 */
using System.Windows;
using System.Windows.Input;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// MessageBoxWarn.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxWarn : Window
    {
        public MessageBoxWarn(string tip = "是否解除与教师设备的绑定？",Window window=null)
        {
            InitializeComponent();

            this.txttip.Text = tip;
            this.Owner = window == null ? Application.Current.MainWindow : window;
        }

        private void SureClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            this.Close();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
