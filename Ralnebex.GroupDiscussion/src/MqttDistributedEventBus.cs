/*
 * Distributed event bus over an MQTT service. Each event type's full name is its topic, payloads
 * are JSON with embedded type names, and incoming messages go to the handlers registered for the
 * decoded type. handlerFactories is shared by the subscription methods, the receive path and the
 * serializer, whose accept check is this dictionary's ContainsKey.
 */
using Ralnebex.GroupDiscussion.Client;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 基于Mqtt实现分布式EventBus
    /// </summary>
    internal class MqttDistributedEventBus : IDistributedEventBus
    {
        private readonly IMqttService mqttService;
        private readonly IMqttSerializer mqttSerializer;

        private readonly IEventHandlerInvoker eventHandlerInvoker = new EventHandlerInvoker();
        /// <summary>
        /// Keys stay in place after Unsubscribe or UnsubscribeAll empty their lists, so those types
        /// still deserialize but reach no handler.
        /// </summary>
        private readonly ConcurrentDictionary<Type, List<IEventHandlerFactory>> handlerFactories = new ConcurrentDictionary<Type, List<IEventHandlerFactory>>();

        public MqttDistributedEventBus(IMqttService mqttClient)
        {
            // The method group is bound to this live dictionary, so types subscribed later are
            // accepted without rebuilding the serializer.
            mqttSerializer = new Utf8JsonMqttSerializer(handlerFactories.ContainsKey);
            mqttService = mqttClient;
            mqttService.MessageReceived += OnMessageReceived;
        }

        private async Task OnMessageReceived(MqttMessageEventArgs e)
        {
            //type -> eventData
            var eventData = mqttSerializer.Deserialize(e.Payload, out Type eventType);

            // A null result covers a JSON null payload, an unresolvable type name, and a type
            // never subscribed here.
            if (eventData == null)
                return;

            if (handlerFactories.TryGetValue(eventType, out var factories))
            {
                // Handlers run one after another in subscription order, each awaited before the
                // next starts.
                foreach (var factory in factories)
                {
                    await eventHandlerInvoker
                        .InvokeAsync(factory.GetHandler(), eventData, eventType);
                }
            }
        }

        public async Task PublishAsync<TEvent>(TEvent eventData) where TEvent : class
        {
            // The topic comes from the runtime type, so a derived event passed as its base type is
            // sent on the derived type's topic.
            var eventName = eventData.GetType().FullName;

            var byteValues = mqttSerializer.Serialize(eventData);

            // Events implementing IRetainable are published as retained messages, which the broker
            // keeps as the last value for later subscribers.
            var retainMsg = eventData is IRetainable;

            await mqttService.PublishAsync(eventName, byteValues, retainMsg);
        }

        public void Subscribe<TEvent>(IDistributedEventHandler<TEvent> handler) where TEvent : class
        {
            var eventType = typeof(TEvent);

            var factory = new SingleInstanceHandlerFactory(handler);

            if (handlerFactories.TryGetValue(eventType, out var factories))
            {
                factories.Add(factory);
                // A count of 1 after adding means the list had been emptied earlier and the topic
                // unsubscribed, so the topic is subscribed again.
                if (factories.Count == 1)
                {
                    mqttService.SubscribeAsync(eventType.FullName);
                }
            }
            else
            {
                handlerFactories.TryAdd(
                    eventType, new List<IEventHandlerFactory> { factory });
                mqttService.SubscribeAsync(eventType.FullName);
            }
        }

        public void Unsubscribe<TEvent>(IDistributedEventHandler<TEvent> handler) where TEvent : class
        {
            var eventType = typeof(TEvent);

            if (handlerFactories.TryGetValue(eventType, out var factories))
            {
                // Matches by reference to the handler instance; only SingleInstanceHandlerFactory
                // entries can be removed here.
                factories.RemoveAll(factory =>
                {
                    return factory is SingleInstanceHandlerFactory &&
                        (factory as SingleInstanceHandlerFactory).HandlerInstance == handler;
                });

                // The topic is dropped once no handlers remain; this also runs when the list was
                // already empty before the call.
                if (factories.Count == 0)
                {
                    mqttService.UnsubscribeAsync(eventType.FullName);
                }
            }
        }

        public void UnsubscribeAll<TEvent>()
        {
            var eventType = typeof(TEvent);

            if (handlerFactories.TryGetValue(eventType, out var factories))
            {
                // Removes every handler but keeps the key, then unsubscribes the topic.
                factories.Clear();
                mqttService.UnsubscribeAsync(eventType.FullName);
            }
        }
    }
}
