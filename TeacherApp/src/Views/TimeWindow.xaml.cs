using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// Holds the timer control; DesktopToolbarViewModel sends its TimerChanged events to the groups.
    /// </summary>
    public partial class TimeWindow : Window
    {
        public TimeWindow()
        {
            InitializeComponent();
        }
    }
}
