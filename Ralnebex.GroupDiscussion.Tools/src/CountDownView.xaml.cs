/*
 * A WPF window whose DispatcherTimer ticks on the UI thread, so the tick handler can update the
 * text and close the window directly.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// Counts down from the given number of seconds, one a second, and closes at zero.
    /// </summary>
    public partial class CountDownView : Window
    {
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private int seconds;

        public CountDownView(int seconds)
        {
            InitializeComponent();
            this.seconds = seconds;
            txtSeconds.Text = seconds.ToString();
            // Starting at 5, the window shows 5, 4, 3, 2, 1, and the fifth tick reaches 0 and
            // closes it without ever showing 0; a start of 0 or less closes on the first tick.
            timer.Tick += (s, e) =>
            {
                this.seconds--;
                if (this.seconds <= 0)
                {
                    timer.Stop();
                    Close();
                    return;
                }
                txtSeconds.Text = this.seconds.ToString();
            };
            Loaded += (s, e) => timer.Start();
            // Stopping the timer on Closed keeps it from ticking after the window is closed in any
            // other way.
            Closed += (s, e) => timer.Stop();
        }
    }
}
