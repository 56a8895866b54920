/*
 * Library entry point. Initialize sets up logging first, registers the local and distributed bus
 * implementations in the shared SimpleIoc container, then subscribes six blackboard handlers held
 * in static fields.
 */
using Ralnebex.GroupDiscussion;
using System;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 统一数据交换模型
    /// </summary>
    public static class RalnebexGroupDiscussion
    {
        /// <summary>
        /// Static readonly fields keep one instance of each handler for the life of the process.
        /// Because the Messenger references its recipients weakly and each handler is its own
        /// recipient, these fields keep the handlers reachable.
        /// </summary>
        private static readonly Blackboard.ShowAnnotationHandler _showAnnotationHandler = new Blackboard.ShowAnnotationHandler();
        private static readonly Blackboard.ShowBlackboardHandler _showBlackboardHandler = new Blackboard.ShowBlackboardHandler();
        private static readonly Blackboard.HideAnnotationHandler _hideAnnotationHandler = new Blackboard.HideAnnotationHandler();
        private static readonly Blackboard.HideBlackboardHandler _hideBlackboardHandler = new Blackboard.HideBlackboardHandler();
        private static readonly Blackboard.StartBlackboardHandler _startBlackboardHandler = new Blackboard.StartBlackboardHandler();
        private static readonly Blackboard.StopBlackboardHandler _stopBlackboardHandler = new Blackboard.StopBlackboardHandler();

        public static void Initialize()
        {
            Logger.Initialize(useGlobalExceptionHandler: true);
            ServiceLocator.Current.Register<ILocalEventBus, MvvmLocalEventBus>();
            ServiceLocator.Current.Register<IDistributedEventBus, MqttDistributedEventBus>();

            // The resolved instance is the local MvvmLocalEventBus, so these handlers receive only
            // in-process messages. SimpleIoc returns the same default instance on later
            // GetInstance calls.
            var distributedEventBus = ServiceLocator.Current.GetInstance<ILocalEventBus>();
            distributedEventBus.Subscribe(_showAnnotationHandler);
            distributedEventBus.Subscribe(_showBlackboardHandler);
            distributedEventBus.Subscribe(_hideAnnotationHandler);
            distributedEventBus.Subscribe(_hideBlackboardHandler);
            distributedEventBus.Subscribe(_startBlackboardHandler);
            distributedEventBus.Subscribe(_stopBlackboardHandler);
        }
    }
}
