/*
 * Dialog owned by the main window that can be dragged by its border and closed by a button.
 */
using System.Windows;
using System.Windows.Input;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// GroupSetWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GroupSetWindow : Window
    {
        public GroupSetWindow()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is not down, so the error is logged and not
                // raised.
                DragMove();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void CloseClick(object sender, RoutedEventArgs e) => Close();
    }
}
