/*
 * In-process event bus that delegates to MvvmLight's default Messenger. Each handler's HandleEvent
 * is registered as the action for its event type, under a recipient that defaults to the handler
 * itself.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 基于MVVM实现的同进程间的EventBus
    /// https://github.com/lbugnion/mvvmlight/
    /// </summary>
    internal class MvvmLocalEventBus : ILocalEventBus
    {
        public void Publish<TEvent>(TEvent eventData) where TEvent : class
        {
            // Delivered synchronously to the actions registered for TEvent.
            Messenger.Default.Send(eventData);
        }

        public void Subscribe<TEvent>(ILocalEventHandler<TEvent> handler, object recipient = null) where TEvent : class
        {
            Messenger.Default.Register(recipient ?? handler, (Action<TEvent>)handler.HandleEvent);
        }

        public void Unsubscribe<TEvent>(ILocalEventHandler<TEvent> handler, object recipient = null) where TEvent : class
        {
            // The same recipient used in Subscribe must be passed; a different one removes
            // nothing.
            Messenger.Default.Unregister(recipient ?? handler, (Action<TEvent>)handler.HandleEvent);
        }

        public void UnsubscribeAll(object recipient)
        {
           Messenger.Default.Unregister(recipient);
        }
    }
}
