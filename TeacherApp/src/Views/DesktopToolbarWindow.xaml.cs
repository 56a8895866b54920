/*
 * Runs a small desktop toolbar that the user drags by its logo button, and that owns the tray icon
 * and the exit path. The constructor wires close handling, creates the tray icon and may open
 * MainWindow. Once the native source exists, OnSourceInitialized reads the DPI scale, derives a
 * working area in WPF units, docks the window to the right edge and hooks mouse dragging. Each
 * drag path passes screen-pixel positions to MovePoint, which scales the movement by _dpi and
 * keeps the window inside _workingArea. Closing asks for confirmation, and closing this window
 * shuts the whole application down.
 */
using Ralnebex.GroupDiscussion.EventHandlers;
using Ralnebex.GroupDiscussion.Models;
using Ralnebex.GroupDiscussion.ViewModels;
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using Ralnebex.GroupDiscussion.ScreenShare;
using Ralnebex.GroupDiscussion.Blackboard;

namespace Ralnebex.GroupDiscussion.Views
{
    /// <summary>
    /// Interaction logic for DesktopToolbarWindow.xaml
    /// </summary>
    public partial class DesktopToolbarWindow : Window, ILocalEventHandler<CollapseDesktopToolbarEto>
    {

        /// <summary>
        /// Scale from DIPs to device pixels; it stays (1,1) until OnSourceInitialized reads the
        /// real transform.
        /// </summary>
        private Point _dpi = new Point(1, 1);
        private System.Windows.Forms.NotifyIcon notifyIcon;

        private readonly ILocalEventBus _localEventBus;
        /// <summary>
        /// Allowed area in DIPs, inset 10 from the primary screen's working area on every side;
        /// MovePoint and LogoButton_Checked clamp the window against it.
        /// </summary>
        private Rect _workingArea;
        private ShowScreenRecorderHandler _showScreenRecorderHandler;
        private ShowSnippingToolHandler _showSnippingToolHandler;
        public DesktopToolbarWindow()
        {
            InitializeComponent();
            _localEventBus = ServiceLocator.Current.GetInstance<ILocalEventBus>();
            Loaded += (s, e) =>
            {
                SubscribeLocalEventBus();
            };
            // Hides the tray icon and then ends the application, so closing this window ends the
            // whole program.
            Closed += (s, e) =>
            {
                try
                {
                    notifyIcon.Visible = false;
                    Application.Current.Shutdown();
                }
                catch (Exception ex) { Logger.Error(ex); }
            };
            Closing += (s, e) =>
            {
                try
                {
                    // The close goes ahead only when the confirmation dialog returns true; any
                    // other result sets Cancel.
                    e.Cancel = !new MessageBoxUI("是否退出小欧课堂？", Visibility.Visible, false)
                    {
                        Owner = Application.Current.MainWindow,
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Topmost = true,
                    }.ShowDialog().Value;
                    if (!e.Cancel)
                    {
                        CustomFun.StopScreenShare();//广播时   结束广播
                    }
                }
                catch (Exception ex) { Logger.Error(ex); }
            };
            Logger.Info("加载任务栏图标");
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Icon = Ralnebex.GroupDiscussion.Properties.Resources.logo;
            notifyIcon.Visible = true;
            notifyIcon.MouseDown += notifyIcon_TrayRightMouseDown;
            MainViewModel viewModel = (MainViewModel)ServiceLocator.Current.GetInstance<MainViewModel>();

            // MainWindow is opened only when the view model's IsNoActiveSoft flag is false.
            if (!viewModel.IsNoActiveSoft)
            {
                MainWindow mainWindow = new MainWindow();
                mainWindow.Show();
            }


        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // 获得缩放比例
            var matrix = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
            // M11 and M22 are the horizontal and vertical scales, for example 1.5 at 150% display
            // scaling.
            _dpi = new Point(matrix.M11, matrix.M22);

            // [关键代码]计算可见工作区, 从200%的屏幕显示200%的UI时, 注意留出显示边框的空间(-10).
            System.Windows.Forms.Screen primaryScreen = System.Windows.Forms.Screen.PrimaryScreen;
            // Screen sizes are in device pixels, so dividing by _dpi gives DIPs: a 1920x1040
            // working area at 1.5 becomes 1280x693, and subtracting 20 leaves 1260x673 starting at
            // (10,10).
            _workingArea = new Rect(10, 10, (primaryScreen.WorkingArea.Width / _dpi.X - 20), (primaryScreen.WorkingArea.Height / _dpi.Y - 20));


            // Docks the window against the right edge of the working area and centres it
            // vertically within that area's height.
            Left = _workingArea.Right - this.Width;
            Top = (_workingArea.Height - this.Height) / 2;
            // Dragging is hooked only after _dpi and _workingArea are set, because MovePoint
            // depends on both.
            InitializeMouseMove();
        }
        private void InitializeMouseMove()
        {
            var lastPoint = new Point();
            var isMouseMove = false;
            LogoButton.PreviewMouseLeftButtonDown += (s, e) =>
            {
                // Records the press position in screen pixels as the drag origin.
                lastPoint = PointToScreen(e.GetPosition(this));
                if (LogoButton.IsMouseCaptured)
                    LogoButton.ReleaseMouseCapture();
            };
            LogoButton.PreviewMouseMove += (s, e) =>
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    var point = PointToScreen(e.GetPosition(this));
                    // Only a real change in position moves the window and marks the gesture as a
                    // drag.
                    if (lastPoint != point)
                    {
                        MovePoint(lastPoint, point);
                        lastPoint = point;
                        isMouseMove = true;
                        e.Handled = true;
                    }
                }
            };
            LogoButton.PreviewMouseLeftButtonUp += (s, e) =>
            {
                // After a drag, the release is marked handled so that the drag is not also taken
                // as a click on LogoButton.
                if (isMouseMove)
                {
                    isMouseMove = false;
                    e.Handled = true;
                }

            };
        }
        private void InitializeTouchMove()
        {
            Logger.Info("InitializeTouchMove");
            // Only the touch device that last went down moves the window, and moves from other
            // fingers are ignored.
            TouchDevice lastDevice = null;
            var lastPoint = new Point();
            LogoButton.TouchDown += (s, e) =>
            {
                lastDevice = e.TouchDevice;
                lastPoint = PointToScreen(e.TouchDevice.GetTouchPoint(null).Position);
                Logger.Info("TouchDown");
            };

            LogoButton.TouchMove += (s, e) =>
            {
                if (e.TouchDevice == lastDevice)
                {
                    var point = PointToScreen(e.GetTouchPoint(null).Position);
                    if (lastPoint != point)
                    {
                        MovePoint(lastPoint, point);
                        lastPoint = point;
                        e.Handled = true;
                        Logger.Info("TouchMove");
                    }
                }
            };
        }
        /// <summary>
        /// Moves the window by the screen-pixel difference between two points, scaled to DIPs, and
        /// then clamps it to _workingArea.
        /// </summary>
        private void MovePoint(Point lastPoint, Point point)
        {
            // 计算偏移量时除以缩放比例是为了对应WPF的坐标体系；
            var dx = (point.X - lastPoint.X) / _dpi.X;
            var dy = (point.Y - lastPoint.Y) / _dpi.Y;
            var x = Left + dx;
            var y = Top + dy;

            if (x < _workingArea.X)
                x = _workingArea.X;
            // While LogoButton is checked, the top is held at the working area's top. While it is
            // unchecked, the window may rise above the screen until its bottom edge sits
            // LogoButton's height down: Height 400 and a 60-high button give a limit of -340,
            // which is clamped to -330.
            if (y < (LogoButton.IsChecked.Value ? _workingArea.Y : LogoButton.ActualHeight - this.Height))
                y = LogoButton.IsChecked.Value ? _workingArea.Y : LogoButton.ActualHeight - this.Height + _workingArea.Y;
            // The right and bottom limits subtract the window size so that the whole window stays
            // inside the area.
            if (x > _workingArea.Right - this.Width)
                x = _workingArea.Right - this.Width;
            if (y > _workingArea.Bottom - this.Height)
                y = _workingArea.Bottom - this.Height;
            Left = x;
            Top = y;
        }

        /// <summary>
        /// The handlers are stored in fields, and the window registers itself as the handler for
        /// the collapse event.
        /// </summary>
        private void SubscribeLocalEventBus()
        {
            _showScreenRecorderHandler = new ShowScreenRecorderHandler();
            _showSnippingToolHandler = new ShowSnippingToolHandler();
            _localEventBus.Subscribe<ShowScreenRecorderEto>(_showScreenRecorderHandler);
            _localEventBus.Subscribe<ShowSnippingToolEto>(_showSnippingToolHandler);
            _localEventBus.Subscribe<CollapseDesktopToolbarEto>(this);
        }


        /// <summary>
        /// Collapsing is done by unchecking LogoButton, which switches MovePoint to its looser
        /// upper limit.
        /// </summary>
        public void HandleEvent(CollapseDesktopToolbarEto eventData)
        {
            LogoButton.IsChecked = false;

        }
        private void Button_Close(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void LogoButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking LogoButton pulls back a window that was dragged above the working area
                // while unchecked.
                if (Top < _workingArea.Y)
                    Top = _workingArea.Y;
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        /// <summary>
        /// On every mouse press on the tray icon, this builds a new one-item menu holding a quit
        /// entry and replaces the previous menu.
        /// </summary>
        private void notifyIcon_TrayRightMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                System.Windows.Forms.ContextMenuStrip m_Menu = new System.Windows.Forms.ContextMenuStrip();
                System.Windows.Forms.ToolStripMenuItem Quit = new System.Windows.Forms.ToolStripMenuItem();
                Quit = new System.Windows.Forms.ToolStripMenuItem();
                Quit.Text = "退出";
                Quit.Click += new EventHandler(Quit_Click);
                m_Menu.Items.Add(Quit);
                notifyIcon.ContextMenuStrip = m_Menu;
            }
            catch (Exception ex) { Logger.Error(ex); }
        }

        private void Quit_Click(object sender, EventArgs e)
        {
            try
            {


                // Quitting goes through Close, so quitting from the tray still shows the Closing
                // confirmation.
                Close();
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
    }
}
