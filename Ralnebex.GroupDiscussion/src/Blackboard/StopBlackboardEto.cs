namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// 结束黑板事件
    /// </summary>
    public class StopBlackboardEto
    {
    }
}
