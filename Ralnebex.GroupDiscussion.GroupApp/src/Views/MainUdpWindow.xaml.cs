/*
 * Window that can be moved by dragging its border with the left mouse button.
 */
using System.Windows;
using System.Windows.Input;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// MainUdpWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainUdpWindow : Window
    {
        public MainUdpWindow() => InitializeComponent();

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMove();
    }
}
