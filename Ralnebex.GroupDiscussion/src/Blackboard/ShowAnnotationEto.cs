namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// 显示批注事件
    /// </summary>
    public class ShowAnnotationEto
    {
    }
}
