namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// 标记需要保留的事件，分布式总线以retain方式发布
    /// </summary>
    public interface IRetainable
    {
    }
}
