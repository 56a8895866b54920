/*
 * Answers the timer event by showing a plain message box on the UI dispatcher; no timer window is
 * opened.
 */
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Timer;

namespace Ralnebex.GroupDiscussion.EventHandlers;

public class ShowTimerHandler : ILocalEventHandler<ShowTimerEto>
{
    public void HandleEvent(ShowTimerEto eventData)
    {
        DispatcherHelper.RunAsync(() =>
        {
            MessageBox.Show("打开计时器工具");
        });
    }
}
