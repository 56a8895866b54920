namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class LoginByWechatRsp
    {
        /// <summary>
        /// Initializes a new instance of the LoginByWechatRsp class.
        /// </summary>
        public LoginByWechatRsp()
        {
            // Builds an empty response; all fields stay null if the server omits them.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the LoginByWechatRsp class.
        /// </summary>
        public LoginByWechatRsp(string nick = default(string), string openId = default(string), int? registerStatus = default(int?), string token = default(string))
        {
            // The fields match LoginByDingTalkRsp field for field.
            Nick = nick;
            OpenId = openId;
            RegisterStatus = registerStatus;
            Token = token;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "nick")]
        public string Nick { get; set; }

        [JsonProperty(PropertyName = "openId")]
        public string OpenId { get; set; }

        /// <summary>
        /// RegisterStatus is nullable, so an absent value reads as null, not zero.
        /// </summary>
        [JsonProperty(PropertyName = "registerStatus")]
        public int? RegisterStatus { get; set; }

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

    }
}
