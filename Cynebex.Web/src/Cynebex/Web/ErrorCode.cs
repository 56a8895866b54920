namespace Cynebex.Web
{
    /// <summary>
    /// Values are explicit so a numeric code received over the wire maps to a stable member even if
    /// new ones are added.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// token异常或token过期
        /// </summary>
        TokenError = 0,

        /// <summary>
        /// 请求异常
        /// </summary>
        RequestError = 1,


    }
}
