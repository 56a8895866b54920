/*
 * Opens at most one screen-recording window at a time. On the UI dispatcher, when no recorder is
 * open, it makes sure the save folder exists and builds a timestamped .mp4 path. It then shows a
 * three-second countdown dialog before showing the recorder. The static field tracks the open
 * window and is cleared when that window closes, so events that arrive while it is open do
 * nothing.
 */
using System;
using System.IO;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Win32;
using Ralnebex.GroupDiscussion.Models;

namespace Ralnebex.GroupDiscussion.EventHandlers;

public class ShowScreenRecorderHandler : ILocalEventHandler<ShowScreenRecorderEto>
{
    /// <summary>
    /// 视频录制窗口是否打开
    /// </summary>
    private static RecordVideo RecordVideo;
    public void HandleEvent(ShowScreenRecorderEto eventData)
    {
        DispatcherHelper.RunAsync(() =>
        {
            try
            {

                if (RecordVideo == null)
                {
                    if (!string.IsNullOrEmpty(RalnebexShared.RecordPath) && !Directory.Exists(RalnebexShared.RecordPath))
                    {
                        Directory.CreateDirectory(RalnebexShared.RecordPath);
                    }

                    // RecordName is read here, so the file name reflects when the event was
                    // handled, before the countdown runs.
                    var path = Path.Combine(RalnebexShared.RecordPath, RalnebexShared.RecordName);

                    var win = new CountDownView(3)
                    {
                        Owner = Application.Current.MainWindow,
                    };
                    // ShowDialog blocks until the countdown closes, so recording only appears
                    // after it.
                    win.ShowDialog();

                    RecordVideo = new RecordVideo(path);
                    RecordVideo.Closed += (s, e) =>
                    {
                        RecordVideo = null;
                    };
                    RecordVideo.Show();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        });
    }
}
