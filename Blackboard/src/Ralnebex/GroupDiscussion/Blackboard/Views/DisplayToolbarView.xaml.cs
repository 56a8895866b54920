/*
 * Keeps the board in pen mode whenever the toolbar appears, and opens the pen or eraser settings
 * when the button of the active tool is pressed again. The window's first render runs the full
 * SwitchToPen command. Later re-shows of the window or the toolbar only check the pen button and
 * set WinBoardPara.EditMode.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace Ralnebex.GroupDiscussion.Blackboard.Views
{
    /// <summary>
    /// DisplayToolbarView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplayToolbarView : UserControl
    {
        public DisplayToolbarView()
        {
            this.InitializeComponent();
            this.Loaded += (s, e) =>
            {
                Action SwitchToPen = () =>
                {
                    PenButton.IsChecked = true;
                    WinBoardPara.EditMode = EditMode.Draw;
                };
                var window = Window.GetWindow(this);
                window.ContentRendered += (x, y) =>
                {
                    Logger.Debug("窗口打开时切换到笔");
                    BoardCommands.SwitchToPen.Execute(null, this);
                };
                window.IsVisibleChanged += (x, y) =>
                {
                    // Only a change to visible counts; hiding leaves the tool as it is.
                    if (window.IsLoaded && window.IsVisible)
                    {
                        Logger.Debug("窗口重新显示时切换到笔");
                        SwitchToPen();
                    }
                };
                this.IsVisibleChanged += (x, y) =>
                {
                    if (this.IsLoaded && this.IsVisible)
                    {
                        Logger.Debug("工具栏重新显示时切换到笔");
                        SwitchToPen();
                    }
                };
                // While WinBoardPara reports mouse capture, the toolbar stops taking hit tests,
                // and it takes them again when capture is lost.
                WinBoardPara.GotMouseCaptureEventHandler += (x, y) => this.IsHitTestVisible = false;
                WinBoardPara.LostMouseCaptureEventHandler += (x, y) => this.IsHitTestVisible = true;
            };
        }

        /// <summary>
        /// Pressing the pen again while it is already active opens its settings popup instead of
        /// reselecting it. The eraser button below follows the same pattern.
        /// </summary>
        private void PenButton_Click(object sender, RoutedEventArgs e)
        {
            if (WinBoardPara.EditMode == EditMode.Draw)
            {
                PenPopup.IsOpen = true;
            }
            else
            {
                BoardCommands.SwitchToPen.Execute(null, this);
            }
        }

        private void EraserButton_Click(object sender, RoutedEventArgs e)
        {
            if (WinBoardPara.EditMode == EditMode.Eraser)
            {
                EraserPopup.IsOpen = true;
            }
            else
            {
                BoardCommands.SwitchToEraser.Execute(null, this);
            }
        }
    }
}
