/*
 * A short notice window that lays itself over the active window, slides down 20 units over half a
 * second, and closes itself after two seconds or as soon as the owner window moves. When there is
 * no active window, or the active window is this one, it closes at once without being placed. If
 * any step of the setup throws, it writes the error to the console and closes.
 */
using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Threading;
using Cynebex.Resource.ViewModel;
using Ralnebex.GroupDiscussion.Utils;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// WindowMessage.xaml 的交互逻辑
    /// </summary>
    public partial class WindowMessage : Window, INoticeWindow
    {
        public WindowMessage()
        {
            InitializeComponent();

            try
            {
                Window window = NoticeHelper.GetActiveWindow();
                if (window == null || window == this)
                {
                    Close();
                    return;
                }
                Owner = window;
                // The unsubscribe on Closed keeps the owner from holding this window after it
                // closes.
                Owner.LocationChanged += Owner_LocationChanged;
                Closed += (c, d) =>
                 {
                     Owner.LocationChanged -= Owner_LocationChanged;
                 };
                CalcLocation();

                var animation = new System.Windows.Media.Animation.DoubleAnimation
                {
                    From = Top,
                    To = Top + 20,
                    Duration = TimeSpan.FromSeconds(0.5)
                };
                this.BeginAnimation(TopProperty, animation);

                // A worker task sleeps two seconds and then closes the window on the UI thread,
                // giving focus back to the owner.
                Task.Factory.StartNew((Action)(() =>
                {
                    System.Threading.Thread.Sleep(2 * 1000);
                    DispatcherHelper.CheckBeginInvokeOnUI((Action)(() =>
                    {
                        Close();
                        this.Owner?.Activate();
                    }));
                }));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Close();
            }

        }

        /// <summary>
        /// Moving the owner closes the notice, which would otherwise be left at the old position.
        /// </summary>
        private void Owner_LocationChanged(object sender, EventArgs e)
        {
            Owner.LocationChanged -= Owner_LocationChanged;
            Close();
        }

        /// <summary>
        /// When the owner is maximized with a Top above 0, the notice moves to the top and the loop
        /// finds a screen by adding up working-area widths into line and stopping at the first
        /// screen whose start lies within 800 of Left. With two screens 1920 wide and Left at 1912,
        /// the first check gives 1912 &gt; 800, so line becomes 1920; the second gives 8 and stops,
        /// so Left and Width become 1920. If no screen matches, Left becomes the total width and
        /// Width the last screen's width.
        /// </summary>
        void CalcLocation()
        {
            Top = Owner.Top;
            Left = Owner.Left;
            this.Width = Owner.ActualWidth;
            if (Owner.WindowState == WindowState.Maximized && Owner.Top > 0)
            {
                Top = 0;
                int line = 0;
                int ownWidth = 0;
                foreach (var scr in System.Windows.Forms.Screen.AllScreens)
                {
                    ownWidth = scr.WorkingArea.Width;
                    if (Math.Abs(Left - line) <= 800)
                        break;
                    line = line + scr.WorkingArea.Width;
                }
                Left = line;
                this.Width = ownWidth;
            }
        }
    }
}
