/*
 * Code-behind for the slide user control; its constructor calls InitializeComponent to build the
 * control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Application = System.Windows.Application;
using Microsoft.Win32;
using System.Windows.Ink;
using Cynebex.Drawing;
using GalaSoft.MvvmLight.Messaging;
using UserControl = System.Windows.Controls.UserControl;

namespace Ralnebex.GroupDiscussion.Blackboard.Views
{
    /// <summary>
    /// SlidView.xaml 的交互逻辑
    /// </summary>
    public partial class SlideView : UserControl
    {
       

        public SlideView()
        {
            InitializeComponent();
        }
       
    }
}
