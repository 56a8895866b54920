namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// 响应体
    /// </summary>
    public partial class WechatUserVo
    {
        /// <summary>
        /// Initializes a new instance of the WechatUserVo class.
        /// </summary>
        public WechatUserVo()
        {
            // Nick starts null and stays so unless set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WechatUserVo class.
        /// </summary>
        public WechatUserVo(string nick = default(string))
        {
            // Only the nickname is carried in this response.
            Nick = nick;
            // CustomInit runs after Nick is assigned.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 用户昵称
        /// </summary>
        [JsonProperty(PropertyName = "nick")]
        public string Nick { get; set; }

    }
}
