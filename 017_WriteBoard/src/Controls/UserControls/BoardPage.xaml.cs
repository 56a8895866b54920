using System.Windows.Controls;



namespace Cynebex.Drawing.Controls.UserControls
{
    /// <summary>
    /// BoardPage.xaml 的交互逻辑
    /// </summary>
    public partial class BoardPage : UserControl
    {
        /// <summary>
        /// InitializeComponent is never called, so mCV and ShapePanel are never created.
        /// </summary>
        public BoardPage()
        {

        }
    }
}
