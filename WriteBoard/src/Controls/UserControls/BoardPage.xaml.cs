using System.Windows.Controls;



namespace Cynebex.Drawing.Controls.UserControls
{
    /// <summary>
    /// BoardPage.xaml 的交互逻辑
    /// </summary>
    public partial class BoardPage : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML content, creating mCV and ShapePanel.
        /// </summary>
        public BoardPage()
        {
            InitializeComponent();
        }
    }
}
