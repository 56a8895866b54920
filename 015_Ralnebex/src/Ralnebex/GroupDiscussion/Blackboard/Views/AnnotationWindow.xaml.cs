using Ralnebex.GroupDiscussion.Blackboard.Models;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ralnebex.GroupDiscussion.Blackboard.Views
{
    /// <summary>
    /// AnnotationWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AnnotationWindow : Window
    {
        public AnnotationWindow()
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Announces that annotation is open once the content is first drawn. This app also
            // listens on the same channel, so it may receive its own message.
            MemoryShareMessageHelper.SendMessage(MemoryShareMessageTypes.ShowAnnotation);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Sent even when closing is cancelled, because the base call runs first and the flag
            // is not checked.
            MemoryShareMessageHelper.SendMessage(MemoryShareMessageTypes.HideAnnotation);
        }
    }
}
