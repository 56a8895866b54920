/*
 * Carries events between programs over MQTT through the shared client instance. Initialize must
 * run first: it creates the serializer, invoker and handler table, hooks the client's message
 * event and connects. Publishing serializes an event and sends it on the topic named after its
 * type. Subscribing stores a handler under its event type and subscribes that topic the first time
 * the type is seen. Each incoming payload is deserialized into an object and its type, and the
 * handlers stored for that type run in turn.
 */
namespace Cynebex.EventBus.Distributed
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class MqttDistributedEventBus : IDistributedEventBus, IEventBus
    {
        private IMqttSerializer mqttSerializer;
        private IEventHandlerInvoker eventHandlerInvoker;
        /// <summary>
        /// Handlers per event type. A type's key stays here even when its list is emptied, which
        /// marks its topic as already requested.
        /// </summary>
        private ConcurrentDictionary<Type, List<IEventHandlerFactory>> handlerFactories;

        public async Task Initialize()
        {
            this.mqttSerializer = new Utf8JsonMqttSerializer();
            this.eventHandlerInvoker = new EventHandlerInvoker();
            this.handlerFactories = new ConcurrentDictionary<Type, List<IEventHandlerFactory>>();
            Mqtt.MqttClient.Instance.MessageReceived += OnMessageReceived;
            await Mqtt.MqttClient.Instance.StartAsync();
        }

        public async Task PublishAsync<TEvent>(TEvent eventData) where TEvent : class
        {
            // 序列化
            string eventName = EventNameAttribute.GetNameOrDefault(typeof(TEvent));
            byte[] payload = this.mqttSerializer.Serialize(eventData);
            // Only events deriving from EtoBase can ask the broker to retain; all others are sent
            // with retain off.
            bool retain = (eventData as EtoBase)?.Retain ?? false;
            await Mqtt.MqttClient.Instance.PublishAsync(eventName, payload, retain);
        }

        public void Subscribe<TEvent>(IDistributedEventHandler<TEvent> handler) where TEvent : class
        {
            var eventType = typeof(TEvent);
            var factory = new SingleInstanceHandlerFactory(handler);
            // A further handler for a known type only joins the list, and no further topic
            // subscription is made.
            if (this.handlerFactories.TryGetValue(eventType, out var factories))
            {
                factories.Add(factory);
            }
            else
            {
                this.handlerFactories.TryAdd(eventType, new List<IEventHandlerFactory> { factory });
                // This call is not awaited, but the client records the topic in its list before
                // its first await, so the topic is resubscribed on later connects.
                Mqtt.MqttClient.Instance.SubscribeAsync(EventNameAttribute.GetNameOrDefault(eventType));
            }
        }

        public void Subscribe<TEvent>(IEventHandler handler)
        {
        }

        public void Unsubscribe<TEvent>(IEventHandler handler)
        {
        }

        /// <summary>
        /// Removes that handler instance; the topic stays subscribed, and its events find no
        /// handler.
        /// </summary>
        public void Unsubscribe<TEvent>(IDistributedEventHandler<TEvent> handler) where TEvent : class
        {
            if (this.handlerFactories.TryGetValue(typeof(TEvent), out var factories))
            {
                // Match is by reference on the stored handler instance.
                factories.RemoveAll(x => (x as SingleInstanceHandlerFactory)?.HandlerInstance == handler);
            }
        }

        public void UnsubscribeAll<TEvent>()
        {
            if (this.handlerFactories.TryGetValue(typeof(TEvent), out var factories))
            {
                // Clearing keeps the key, so a later Subscribe for this type adds to the list
                // without subscribing the topic again.
                factories.Clear();
            }
        }

        private async Task OnMessageReceived(Mqtt.MqttMessageEventArgs e)
        {
            // 反序列化
            var eventData = this.mqttSerializer.Deserialize(e.Payload, out Type eventType);
            // Payloads the serializer cannot turn into an event are dropped.
            if (eventData == null)
            {
                return;
            }
            // 获取这个类型的订阅
            if (this.handlerFactories.TryGetValue(eventType, out var factories))
            {
                foreach (var factory in factories)
                {
                    // Handlers run one after another, each awaiting the one before.
                    await eventHandlerInvoker.InvokeAsync(factory.GetHandler(), eventData, eventType);
                }
            }
        }
    }
}
