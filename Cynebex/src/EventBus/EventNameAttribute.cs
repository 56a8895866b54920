/*
 * Gives an event type its topic name: the name from an attribute on the class that implements
 * IEventNameProvider, or else the type's full name. The constructor rejects null, empty or
 * whitespace names.
 */
namespace Cynebex.EventBus
{
    using System;
    using System.Linq;

    [AttributeUsage(AttributeTargets.Class)]
    public class EventNameAttribute : Attribute, IEventNameProvider
    {
        public virtual string Name { get; }

        public EventNameAttribute(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new System.ArgumentNullException(nameof(name));
            }
            Name = name;
        }

        public static string GetNameOrDefault<TEvent>()
        {
            return GetNameOrDefault(typeof(TEvent));
        }

        public static string GetNameOrDefault(Type eventType)
        {
            if (eventType == null)
            {
                throw new ArgumentNullException(nameof(eventType));
            }
            // With inherit set to true, an attribute on a base class is found too, and the first
            // provider found wins.
            var attribute = eventType.GetCustomAttributes(true)
                .OfType<IEventNameProvider>()
                .FirstOrDefault();
            return attribute?.GetName(eventType) ?? eventType.FullName;
        }

        public string GetName(Type eventType)
        {
            return Name;
        }
    }
}
