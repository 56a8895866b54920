using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// Records the screen to the given file through RalnebexRecord while the window is open, and
    /// shows the elapsed time; closing it stops the recording.
    /// </summary>
    public partial class RecordVideo : Window
    {
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private readonly Stopwatch stopwatch = new Stopwatch();

        public RecordVideo(string path)
        {
            InitializeComponent();
            timer.Tick += (s, e) => txtTime.Text = stopwatch.Elapsed.ToString(@"hh\:mm\:ss");
            Loaded += (s, e) =>
            {
                if (!RalnebexRecord.StartRecord(path))
                {
                    Logger.Warn("录制启动失败：" + path);
                    Close();
                    return;
                }
                stopwatch.Start();
                timer.Start();
            };
            Closed += (s, e) =>
            {
                timer.Stop();
                if (stopwatch.IsRunning)
                {
                    stopwatch.Stop();
                    RalnebexRecord.StopRecord();
                }
            };
        }

        private void StopClick(object sender, RoutedEventArgs e) => Close();
    }
}
