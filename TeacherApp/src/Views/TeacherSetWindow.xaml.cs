using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// Settings: start with Windows, record folder, updates and activation (MainViewModel).
    /// </summary>
    public partial class TeacherSetWindow : Window
    {
        public TeacherSetWindow()
        {
            InitializeComponent();
        }
    }
}
