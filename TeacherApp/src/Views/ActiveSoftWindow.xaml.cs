using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// Activation: shows the machine code and takes the register code (MainViewModel).
    /// </summary>
    public partial class ActiveSoftWindow : Window
    {
        public ActiveSoftWindow()
        {
            InitializeComponent();
        }
    }
}
