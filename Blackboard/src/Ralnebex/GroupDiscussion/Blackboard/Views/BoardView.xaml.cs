/*
 * Connects the board's ink canvas to routed commands. Once loaded, the view adds bindings to
 * whatever window hosts it, so controls anywhere in that window can switch between pen and eraser,
 * clear, undo or redo. The window's close and minimise commands are bound here too. BoardCommands
 * supplies the routed commands these bindings listen for.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Ralnebex.GroupDiscussion.Blackboard.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Ralnebex.GroupDiscussion.Blackboard.Views
{
    /// <summary>
    /// BoardView.xaml 的交互逻辑
    /// </summary>
    public partial class BoardView : UserControl
    {
        public BoardView()
        {
            InitializeComponent();
            // The bindings go on the host window, which can only be found once the control is
            // loaded; outside a window nothing is added.
            this.Loaded += (s, e) => AddCommandBindings();
        }

        private void AddCommandBindings()
        {
            var window = Window.GetWindow(this);
            if (window == null)
            {
                return;
            }
            window.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (s, e) => window.Close(), CanExecute));
            window.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, (s, e) => window.Hide(), CanExecute));
            // Reapplies the pen colour, type and thickness currently held in WinBoardPara.
            window.CommandBindings.Add(new CommandBinding(BoardCommands.SwitchToPen, (s, e) => InkBoard.PenSelect(WinBoardPara.PenLineColor, WinBoardPara.PenType, WinBoardPara.PenLineThickness, ""), CanExecute));
            window.CommandBindings.Add(new CommandBinding(BoardCommands.SwitchToEraser, (s, e) => InkBoard.NomalEraser(EraserType.Normal, 100), CanExecute));
            window.CommandBindings.Add(new CommandBinding(BoardCommands.EraseAll, (s, e) => InkBoard.EraserClearAll(), CanExecute));
            window.CommandBindings.Add(new CommandBinding(BoardCommands.Undo, (s, e) => InkBoard.Undo(), CanExecute));
            window.CommandBindings.Add(new CommandBinding(BoardCommands.Redo, (s, e) => InkBoard.Redo(), CanExecute));
        }

        /// <summary>
        /// Every command bound here is always enabled.
        /// </summary>
        private void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Expects InkBoardContainer to hold a SlideView; any other content makes the cast throw.
        /// </summary>
        private Cynebex.Drawing.RalnebexInkCanvas InkBoard => ((SlideView)InkBoardContainer.Content).inkCanvas;
    }

    /// <summary>
    /// Plain routed commands with no text or gestures. They reach the bindings above only when
    /// executed with a target inside the host window.
    /// </summary>
    internal static class BoardCommands
    {
        public static RoutedUICommand SwitchToPen { get; set; } = new RoutedUICommand();
        public static RoutedUICommand SwitchToEraser { get; set; } = new RoutedUICommand();
        public static RoutedUICommand EraseAll { get; set; } = new RoutedUICommand();
        public static RoutedUICommand Undo { get; set; } = new RoutedUICommand();
        public static RoutedUICommand Redo { get; set; } = new RoutedUICommand();
    }
}
