using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// UpdateGroupWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateGroupWindow : Window
    {
        /// <summary>
        /// 确定 applies the name through its command and closes the window, as 取消 does.
        /// </summary>
        public UpdateGroupWindow() => InitializeComponent();

        private void CloseClick(object sender, RoutedEventArgs e) => Close();
    }
}
