/*
 * Holds a user record with a nickname, openid, unionid, user id and a numeric registration status.
 * Each value is read from or written to JSON under the key named in its attribute. All fields are
 * optional and no validation exists.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// DingtalkUserDto
    /// </summary>
    public class DingtalkUserDto
    {
        /// <summary>
        /// Initializes a new instance of the DingtalkUserDto class.
        /// </summary>
        public DingtalkUserDto()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DingtalkUserDto class.
        /// </summary>
        public DingtalkUserDto(string nick = default(string), string openid = default(string), int? registerStatus = default(int?), string unionid = default(string), string userId = default(string))
        {
            Nick = nick;
            Openid = openid;
            RegisterStatus = registerStatus;
            Unionid = unionid;
            UserId = userId;
        }

        [JsonProperty(PropertyName = "nick")]
        public string Nick { get; set; }

        /// <summary>
        /// The JSON key is lowercase "openid", unlike the "openId" key used by DingTalkRegisterReq;
        /// changing this attribute would stop the value from binding.
        /// </summary>
        [JsonProperty(PropertyName = "openid")]
        public string Openid { get; set; }

        /// <summary>
        /// A null RegisterStatus means the payload gave no status; no numeric value is interpreted
        /// here.
        /// </summary>
        [JsonProperty(PropertyName = "registerStatus")]
        public int? RegisterStatus { get; set; }

        [JsonProperty(PropertyName = "unionid")]
        public string Unionid { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

    }
}
