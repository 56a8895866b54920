namespace Ralnebex.Data.Model
{
    /// <summary>
    /// 确认绑定类型
    /// </summary>
    public enum BindPhone
    {
        Confirm, //确认绑定
        Cancel, //丢弃
        Max
    }
}
