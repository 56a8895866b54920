namespace Cynebex.EventBus
{
    using System;

    /// <summary>
    /// Gives the broker topic name of an event type.
    /// </summary>
    public interface IEventNameProvider
    {
        string GetName(Type eventType);
    }
}
