/*
 * Code-behind for a small confirmation window. The constructor sets its tip text, the cancel
 * button's visibility and optional self-closing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// MessageBoxUI.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxUI : System.Windows.Window
    {
        public MessageBoxUI(string tip = "是否解除与教师设备的绑定？", Visibility visibility = Visibility.Visible,bool autoclose=false)
        {
            InitializeComponent();
            txttip.Text = tip;
            btnCancel.Visibility = visibility;
            if (autoclose)
            { 
                DispatcherTimer dispatcherTimer = new DispatcherTimer();
                // With autoclose, the window closes itself after three seconds, and the timer is
                // stopped in its first tick so it does not fire again.
                dispatcherTimer.Interval = new System.TimeSpan(0, 0, 3);
                dispatcherTimer.Tick += (s, e) =>
                {
                    Close();
                    dispatcherTimer.Stop();
                };
                dispatcherTimer.Start();
            }
        }

        private void SureClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Called from a left-button-down handler, so the button is pressed, as DragMove
            // requires.
            DragMove();
        }
    }
}
