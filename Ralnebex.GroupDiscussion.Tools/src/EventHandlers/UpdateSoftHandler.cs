/*
 * Runs an update check on the UI dispatcher when the update event arrives, passing true and the
 * event's owner window.
 */
using GalaSoft.MvvmLight.Threading;
using Ralnebex.GroupDiscussion.Models;

namespace Ralnebex.GroupDiscussion.EventHandlers;

public class UpdateSoftHandler : ILocalEventHandler<UpdateSoftEto>
{
    public void HandleEvent(UpdateSoftEto eventData)
    {
        DispatcherHelper.RunAsync(() =>
        {
            CheckUpdateService.CheckUpdate(true, eventData.OwnerWindow);
        });
    }
}
