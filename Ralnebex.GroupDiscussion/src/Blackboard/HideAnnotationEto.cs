namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// 隐藏批注事件
    /// </summary>
    public class HideAnnotationEto
    {

    }
}
