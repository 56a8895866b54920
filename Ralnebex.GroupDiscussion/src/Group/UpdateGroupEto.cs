namespace Ralnebex.GroupDiscussion.Group
{
    /// <summary>
    /// 更新分组事件数据
    /// </summary>
    public class UpdateGroupEto : GroupEto
    {
    }
}
