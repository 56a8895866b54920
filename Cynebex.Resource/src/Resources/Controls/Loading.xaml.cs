/*
 * Shows a loading animation that is built on its own UI thread through MultithreadedUI, and lets a
 * click on the pack icon close the loading notice and its window.
 */
using System.Windows;
using System.Windows.Input;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// Loading.xaml 的交互逻辑
    /// </summary>
    public partial class Loading
    {
        public Loading()
        {
            InitializeComponent();

            VisualWrapper1.Child = new MultithreadedUI(()=>new LoadingInner(){Width = 110,Height = 50}).Create();
        }

        private void PackIcon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            NoticeHelper.CloseLoading();
            Window.GetWindow(this)?.Close();
        }
    }
}
