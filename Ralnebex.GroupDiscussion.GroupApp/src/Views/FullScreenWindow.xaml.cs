/*
 * Shows a stream in a window owned by the main window; the constructor hands the address to
 * ScreenImage, and UpdateAddress switches it without reopening the window.
 */
using System.Windows;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// FullScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenWindow : Window
    {
        public FullScreenWindow(string rtspurl)
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            ScreenImage.Address = rtspurl;
        }

        /// <summary>
        /// 改变投屏地址
        /// </summary>
        /// <param name="rtspurl"></param>
        public void UpdateAddress(string rtspurl) => ScreenImage.Address = rtspurl;
    }
}
