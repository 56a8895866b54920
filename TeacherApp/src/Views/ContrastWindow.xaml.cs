using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// Compare view: the groups chosen in the grid side by side. MainViewModel adds its own
    /// handler to ExitButton, which restores the grid.
    /// </summary>
    public partial class ContrastWindow : Window
    {
        public ContrastWindow()
        {
            InitializeComponent();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
