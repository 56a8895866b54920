namespace Ralnebex.GroupDiscussion.Group
{
    /// <summary>
    /// 重新分组事件数据
    /// </summary>
    public class ReGroupEto : GroupEto
    {

    }
}
