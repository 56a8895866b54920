using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// UpdateGroupWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateGroupWindow : Window
    {
        /// <summary>
        /// The window holds only its XAML and has no code-behind logic.
        /// </summary>
        public UpdateGroupWindow() => InitializeComponent();
    }
}
