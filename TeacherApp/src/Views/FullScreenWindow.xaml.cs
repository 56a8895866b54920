using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// One group's stream over the whole screen, for the group's client (ClientId). MainViewModel
    /// fills ScreenImage and GroupName and adds its own handler to ExitButton.
    /// </summary>
    public partial class FullScreenWindow : Window
    {
        public string ClientId { get; }

        public FullScreenWindow(IDistributedEventBus distributedEventBus, string clientId, int showType)
        {
            InitializeComponent();
            ClientId = clientId;
        }

        /// <summary>
        /// Stops the stream and closes the window.
        /// </summary>
        public void Button_Exit(object sender, RoutedEventArgs e)
        {
            ScreenImage.Address = "";
            Close();
        }
    }
}
