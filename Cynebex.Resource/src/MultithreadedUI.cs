/*
 * Hosts a WPF element on its own STA UI thread and returns a HostVisual that the calling thread
 * can place in its own tree. Create starts the worker and waits on the event until the worker has
 * bound a presentation source to the HostVisual. The worker then builds the element with the
 * supplied factory, makes it the root and runs its own dispatcher loop.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;


namespace Cynebex.Resource
{
    /// <summary>
    ///     多线程 UI
    /// </summary>
    public class MultithreadedUI
    {
        private readonly Func<FrameworkElement> _createElementFunc;
        /// <summary>
        /// Auto-reset event that the worker sets once the HostVisual is connected; one Set releases
        /// one waiting Create.
        /// </summary>
        private AutoResetEvent s_event = new AutoResetEvent(false);

        public MultithreadedUI(Func<FrameworkElement> createElementFunc)
        {
            _createElementFunc = createElementFunc;
        }


        public HostVisual Create()
        {
            var hostVisual = new HostVisual();
            var thread = new Thread(MediaWorkerThread);
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start(hostVisual);
            // Returns before the element exists, because the factory runs afterwards on the worker
            // thread.
            s_event.WaitOne();
            return hostVisual;
        }


        private void MediaWorkerThread(object arg)
        {
            try
            {
                var swpSource = new VisualTargetPresentationSource((HostVisual) arg);
                // Release the main thread
                s_event.Set();
                // The factory runs on the worker thread, so the element belongs to that thread's
                // dispatcher and may be touched only through it.
                var visual = _createElementFunc();
                swpSource.RootVisual = visual;
                // Blocks this thread for the life of the element; exceptions in this method are
                // written to the console and do not reach the caller.
                Dispatcher.Run();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
