/*
 * Runs the group toolbar window with a tray icon and a blackboard host window that owns it. The
 * constructor creates the tray icon, shows the host and wires _btnBtn to hide and show it; closing
 * this window closes the host and hides the icon. The tray menu's quit entry, once confirmed,
 * stops screen sharing and shuts the application down. The floating button can be dragged with the
 * mouse, and MovePoint keeps it inside the canvas size measured on load.
 */
using Ralnebex.GroupDiscussion.Utils;
using System;
using System.Windows;
using System.Windows.Input;

namespace Ralnebex.GroupDiscussion.Views
{
    public partial class GroupWindow : Window
    {
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private Rect _workingArea;
        public GroupWindow()
        {
            InitializeComponent();
            Loaded += GroupWindow_Loaded;
            Logger.Info("加载任务栏图标");
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Icon = Properties.Resources.logo;//设置图标
            notifyIcon.Visible = true;//图标显示在系统图标
            notifyIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(notifyIcon_TrayRightMouseDown);
            Closed += GroupWindow_Closed;
            Group_Grid.Visibility = Visibility.Collapsed;

            Logger.Info("创建黑板宿主窗口");
            var blackboardWindowHost = new BlackboardWindowHost(new Thickness(0, 0, 80, 0));
            blackboardWindowHost.Show();
            BlackboardHelper.AnnotationIsVisibleChanged += BlackboardHelper_AnnotationIsVisibleChanged;
            // As owner, the host keeps this window above it and minimizes it together with itself.
            Owner = blackboardWindowHost;

            _btnBtn.Checked += (s, e) =>
            {
                blackboardWindowHost.Hide();
            };
            _btnBtn.Unchecked += (s, e) =>
            {
                blackboardWindowHost.Show();
            };

            Closed += (s, e) =>
            {
                try
                {
                    blackboardWindowHost.Close();
                    Logger.Info("同步关闭黑板");
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);
                }
            };
        }

        /// <summary>
        /// The event may come from another thread, so the change is marshalled to the dispatcher;
        /// when annotation turns off, the annotation button is unchecked and the blackboard button
        /// checked, and a true value changes nothing.
        /// </summary>
        private void BlackboardHelper_AnnotationIsVisibleChanged(object sender, bool e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (!e)
                    {
                        RTN_Pizhu.IsChecked = e;
                        RTN_Black.IsChecked = !e;
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex);
                }
            }));
        }

        private void GroupWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // Hiding the icon removes it from the system tray once the window is closed.
                notifyIcon.Visible = false;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs on any mouse button press on the tray icon and rebuilds the context menu each time.
        /// </summary>
        private void notifyIcon_TrayRightMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                System.Windows.Forms.ContextMenuStrip notifyMenu = new System.Windows.Forms.ContextMenuStrip();
                System.Windows.Forms.ToolStripMenuItem Quit = new System.Windows.Forms.ToolStripMenuItem();
                // Removing before adding keeps a single click handler attached, although this
                // method runs on every press.
                notifyIcon.Click -= NotifyIcon_Click;
                notifyIcon.Click += NotifyIcon_Click;
                Quit = new System.Windows.Forms.ToolStripMenuItem();
                Quit.Text = "退出";
                Quit.Click += new System.EventHandler(Quit_Click);
                notifyMenu.Items.Add(Quit);
                notifyIcon.ContextMenuStrip = notifyMenu;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #region 托盘图标
        /// <summary>
        /// Toggles the floating button's checked state and brings this window to the front.
        /// </summary>
        private void NotifyIcon_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_floatBtn.IsChecked.Value)
                {
                    _floatBtn.IsChecked = true;
                }
                else
                {
                    _floatBtn.IsChecked = false;
                }

                Activate();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void Quit_Click(object sender, EventArgs e)
        {
            try
            {
                var messageBox = new MessageBoxUI("是否结束进行中的分组研讨？", Visibility.Visible, false)
                {
                    Owner = Application.Current.MainWindow,
                    Topmost = true
                };
                // A true dialog result stops screen sharing first, then shuts the application
                // down.
                if (messageBox.ShowDialog().Value)
                {
                    ScreenShare.CustomFun.StopScreenShare();
                    Application.Current.Shutdown();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Divides the pointer deltas in MovePoint; nothing here changes it from 1 by 1, so deltas
        /// pass through unchanged.
        /// </summary>
        private Point _dpi = new Point(1, 1);
        #endregion

        #region 移动按钮
        private void GroupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeMouseMove();
            // Read in Loaded because actual sizes are still zero before layout has run.
            _workingArea = new Rect(0, 0, this.canvas.ActualWidth, this.canvas.ActualHeight);
        }

        private void InitializeMouseMove()
        {
            // These locals are captured by the handlers, so each call to this method creates its
            // own drag state.
            Point lastPoint = new Point();
            bool isMouseMove = false;
            this._floatBtn.PreviewMouseLeftButtonDown += (s, e) =>
            {
                lastPoint = e.GetPosition(this);
            };
            this._floatBtn.PreviewMouseMove += (s, e) =>
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    Point point = e.GetPosition(this);
                    if (lastPoint != point)
                    {
                        MovePoint(lastPoint, point);

                        lastPoint = point;
                        isMouseMove = true;
                        e.Handled = true;
                    }
                }
            };
            this._floatBtn.PreviewMouseLeftButtonUp += (s, e) =>
            {
                if (isMouseMove)
                {
                    isMouseMove = false;
                    // Handling the release after a drag keeps it from counting as a click on the
                    // button, and the mouse capture is released.
                    e.Handled = true;
                    if (_floatBtn.IsMouseCaptured)
                    {
                        _floatBtn.ReleaseMouseCapture();
                    }
                }
            };
        }

        private void InitializeTouchMove()
        {
            Point lastPoint = new Point();
            TouchDevice lastDevice = null;

            this._floatBtn.TouchDown += (s, e) =>
            {
                lastDevice = e.TouchDevice;
                lastPoint = e.TouchDevice.GetTouchPoint(null).Position;
            };
            this._floatBtn.TouchMove += (s, e) =>
            {
                if (e.TouchDevice == lastDevice)
                {
                    Point point = e.GetTouchPoint(null).Position;
                    if (lastPoint != point)
                    {
                        MovePoint(lastPoint, point);

                        lastPoint = point;
                        e.Handled = true;
                    }
                }
            };
        }

        /// <summary>
        /// The button is placed by its right and bottom margins, so moving the pointer right or
        /// down shrinks them. Each is clamped between the working area origin and its far edge
        /// minus the button size. For example, with a 1000 wide area and a 60 wide button, a right
        /// margin of 20 moved right by 30 becomes -10 and is clamped to 0, while a margin of 950 is
        /// clamped to 940.
        /// </summary>
        private void MovePoint(Point lastPoint, Point point)
        {
            double deltaX = (point.X - lastPoint.X) / _dpi.X;
            double deltaY = (point.Y - lastPoint.Y) / _dpi.Y;

            double left = _floatBtn.Margin.Right - deltaX;
            double top = _floatBtn.Margin.Bottom - deltaY;

            if (left < _workingArea.X)
            {
                left = _workingArea.X;
            }
            if (top < _workingArea.Y)
            {
                top = _workingArea.Y;
            }
            if (left > _workingArea.Right - _floatBtn.ActualWidth)
            {
                left = _workingArea.Right - _floatBtn.ActualWidth;
            }
            if (top > _workingArea.Bottom - _floatBtn.ActualHeight)
            {
                top = _workingArea.Bottom - _floatBtn.ActualHeight;
            }

            _floatBtn.Margin = new Thickness(0, 0, left, top);
        }

        private void _floatBtn_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When collapsed, the floating button is given the same margin as _btnBtn.
            if (_floatBtn.Visibility == Visibility.Collapsed)
            {
                _floatBtn.Margin = _btnBtn.Margin;
            }
        }

        #endregion
    }
}
