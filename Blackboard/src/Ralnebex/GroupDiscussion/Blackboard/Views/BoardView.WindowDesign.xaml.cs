/*
 * Code-behind for the board window; the constructor only calls InitializeComponent, which builds
 * the window from its matching XAML.
 */
using System.Windows.Ink;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Microsoft.Win32;
using GalaSoft.MvvmLight.Messaging;
using Cynebex.Drawing;
using MessageBox = System.Windows.MessageBox;
using Ralnebex.GroupDiscussion.Blackboard.ViewModels;
namespace Ralnebex.GroupDiscussion.Blackboard.Views
{
    /// <summary>
    /// BoardView.xaml 的交互逻辑
    /// </summary>
    public partial class BoardView : Window
    {


        public BoardView()
        {
            InitializeComponent();
           
        }
    }
}
