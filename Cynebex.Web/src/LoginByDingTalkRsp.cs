namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class LoginByDingTalkRsp
    {
        /// <summary>
        /// Initializes a new instance of the LoginByDingTalkRsp class.
        /// </summary>
        public LoginByDingTalkRsp()
        {
            // Builds an empty response; every field is nullable and stays null if the server omits
            // it.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the LoginByDingTalkRsp class.
        /// </summary>
        public LoginByDingTalkRsp(string nick = default(string), string openId = default(string), int? registerStatus = default(int?), string token = default(string))
        {
            // The fields match LoginByWechatRsp, so both sign-in paths can be handled the same
            // way.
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
        /// RegisterStatus is an int whose values are set by the server; null means the field was
        /// absent.
        /// </summary>
        [JsonProperty(PropertyName = "registerStatus")]
        public int? RegisterStatus { get; set; }

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

    }
}
