using Ralnebex.GroupDiscussion.Blackboard.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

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
            // The toolbar's minimise ends the overlay, as its close does, so that closing reports
            // HideAnnotation and the board's toolbar comes back. Added before BoardView's binding,
            // so this one runs.
            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, (s, e) => Close()));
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
