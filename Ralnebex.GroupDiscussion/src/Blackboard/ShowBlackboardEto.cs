/*
 * Routes each blackboard event type to a handler that forwards it to Utils.BlackboardHelper, which
 * starts, exits, shows or hides the blackboard or the annotation. Only StartBlackboardEto carries
 * data: a handle and a right distance, both passed on. The handlers keep no state, so every event
 * reaches the helper in the order it is published.
 */
namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// 显示黑板事件
    /// </summary>
    public class ShowBlackboardEto
    {

    }

    /// <summary>
    /// 启动黑板事件处理
    /// </summary>
    class StartBlackboardHandler : ILocalEventHandler<StartBlackboardEto>
    {
        public void HandleEvent(StartBlackboardEto eventData)
        {
            // A null Handle stays null through ?., so Start receives a null int. A 64-bit handle
            // value outside int range makes ToInt32 throw OverflowException.
            Utils.BlackboardHelper.Start(eventData.Handle?.ToInt32(), eventData.Right);
        }
    }

    /// <summary>
    /// 结束黑板事件处理
    /// </summary>
    class StopBlackboardHandler : ILocalEventHandler<StopBlackboardEto>
    {
        public void HandleEvent(StopBlackboardEto eventData)
        {
            Utils.BlackboardHelper.Exit();
        }
    }

    /// <summary>
    /// 隐藏黑板事件
    /// </summary>
    class HideBlackboardHandler : ILocalEventHandler<HideBlackboardEto>
    {
        public void HandleEvent(HideBlackboardEto eventData)
        {
            Utils.BlackboardHelper.HideBlackboard();
        }
    }

    /// <summary>
    /// 隐藏批注
    /// </summary>
    class HideAnnotationHandler : ILocalEventHandler<HideAnnotationEto>
    {
        public void HandleEvent(HideAnnotationEto eventData)
        {
            Utils.BlackboardHelper.HideAnnotation();
        }
    }

    /// <summary>
    /// 显示批注事件
    /// </summary>
    class ShowAnnotationHandler : ILocalEventHandler<ShowAnnotationEto>
    {
        public void HandleEvent(ShowAnnotationEto eventData)
        {
            Utils.BlackboardHelper.ShowAnnotation();
        }
    }

    /// <summary>
    /// 显示黑板事件
    /// </summary>
    class ShowBlackboardHandler : ILocalEventHandler<ShowBlackboardEto>
    {
        public void HandleEvent(ShowBlackboardEto eventData)
        {
            Utils.BlackboardHelper.ShowBlackboard();
        }
    }
}
