namespace Ralnebex.Data.Model
{
    /// <summary>
    /// 性别枚举
    /// </summary>
    public enum SexEnum
    {
        Female,
        Male,
        Unknown
    }
}
