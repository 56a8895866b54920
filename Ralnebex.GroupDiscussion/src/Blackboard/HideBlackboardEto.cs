namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// 隐藏黑板事件
    /// </summary>
    public class HideBlackboardEto
    {
    }
}
