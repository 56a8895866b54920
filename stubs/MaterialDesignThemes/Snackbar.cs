// Stand-in for MaterialDesignThemes.Wpf (package not served): Snackbar and SnackbarMessageQueue.
// The queue shows its messages one after another in the snackbars it is set on, each for the
// duration given to its constructor; Enqueue may be called from any thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MaterialDesignThemes.Wpf
{
    public class Snackbar : ContentControl
    {
        public static readonly DependencyProperty MessageQueueProperty = DependencyProperty.Register(
            "MessageQueue", typeof(SnackbarMessageQueue), typeof(Snackbar),
            new PropertyMetadata(null, MessageQueueChanged));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(Snackbar), new PropertyMetadata(false, IsActiveChanged));

        public Snackbar()
        {
            Visibility = Visibility.Collapsed;
        }

        public SnackbarMessageQueue MessageQueue
        {
            get { return (SnackbarMessageQueue)GetValue(MessageQueueProperty); }
            set { SetValue(MessageQueueProperty, value); }
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private static void MessageQueueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var snackbar = (Snackbar)d;
            (e.OldValue as SnackbarMessageQueue)?.Unpair(snackbar);
            (e.NewValue as SnackbarMessageQueue)?.Pair(snackbar);
        }

        /// <summary>
        /// In this stub the message is only shown by making the snackbar visible and hidden by
        /// collapsing it, with no template or animation, unlike MaterialDesignThemes, whose
        /// Snackbar slides its message in and out.
        /// </summary>
        private static void IsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Snackbar)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public class SnackbarMessageQueue
    {
        private readonly TimeSpan _messageDuration;
        private readonly ConcurrentQueue<object> _pending = new ConcurrentQueue<object>();
        private readonly List<Snackbar> _snackbars = new List<Snackbar>();
        private bool _showing;

        public SnackbarMessageQueue(TimeSpan messageDuration)
        {
            _messageDuration = messageDuration;
        }

        internal void Pair(Snackbar snackbar)
        {
            lock (_snackbars)
            {
                _snackbars.Add(snackbar);
            }
            snackbar.Dispatcher.BeginInvoke(new Action(() => ShowNext(snackbar)));
        }

        internal void Unpair(Snackbar snackbar)
        {
            lock (_snackbars)
            {
                _snackbars.Remove(snackbar);
            }
        }

        public void Enqueue(object content)
        {
            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }
            _pending.Enqueue(content);
            Snackbar snackbar;
            lock (_snackbars)
            {
                snackbar = _snackbars.Count > 0 ? _snackbars[_snackbars.Count - 1] : null;
            }
            snackbar?.Dispatcher.BeginInvoke(new Action(() => ShowNext(snackbar)));
        }

        // Runs on the snackbar's thread: shows the next message unless one is showing.
        private void ShowNext(Snackbar snackbar)
        {
            object content;
            if (_showing || !_pending.TryDequeue(out content))
            {
                return;
            }
            _showing = true;
            snackbar.Content = content;
            snackbar.IsActive = true;
            // Each message stays for the whole duration and offers no action button, unlike
            // MaterialDesignThemes, where a message can carry an action that dismisses it early.
            var timer = new DispatcherTimer(DispatcherPriority.Normal, snackbar.Dispatcher) { Interval = _messageDuration };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                snackbar.IsActive = false;
                snackbar.Content = null;
                _showing = false;
                ShowNext(snackbar);
            };
            timer.Start();
        }
    }
}
