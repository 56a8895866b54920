/*
 * Opens a modal screen-capture window on the UI dispatcher. The window saves to a timestamped .jpg
 * in the shared record folder, which is created first if needed; errors are logged.
 */
using System;
using System.IO;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Models;

namespace Ralnebex.GroupDiscussion.EventHandlers;

public class ShowSnippingToolHandler : ILocalEventHandler<ShowSnippingToolEto>
{
    public void HandleEvent(ShowSnippingToolEto eventData)
    {
        DispatcherHelper.RunAsync(() =>
        {
            try
            {
                if (!string.IsNullOrEmpty(RalnebexShared.RecordPath) && !Directory.Exists(RalnebexShared.RecordPath))
                {
                    Directory.CreateDirectory(RalnebexShared.RecordPath);
                }
                var path = Path.Combine(RalnebexShared.RecordPath, RalnebexShared.SnipName);

                // The event's flag is passed straight to the capture window.
                var window = new ScreenCut(path, eventData.BtnTextVisibility);

                window.Owner = Application.Current.MainWindow;
                // The capture window is fixed in size, hidden from the taskbar and modal over the
                // main window.
                window.ResizeMode = ResizeMode.NoResize;
                window.ShowInTaskbar = false;
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        });
    }
}
