namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CheckPhoneRegisterRsp
    /// </summary>
    public class CheckPhoneRegisterRsp
    {
        /// <summary>
        /// Initializes a new instance of the CheckPhoneRegisterRsp class.
        /// </summary>
        public CheckPhoneRegisterRsp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CheckPhoneRegisterRsp class.
        /// </summary>
        public CheckPhoneRegisterRsp(bool? dingTalkBind = default(bool?), bool? result = default(bool?), bool? wechatBind = default(bool?))
        {
            // Each flag is nullable; an absent one is null, which differs from false.
            DingTalkBind = dingTalkBind;
            Result = result;
            WechatBind = wechatBind;
        }

        [JsonProperty(PropertyName = "dingTalkBind")]
        public bool? DingTalkBind { get; set; }

        [JsonProperty(PropertyName = "result")]
        public bool? Result { get; set; }

        [JsonProperty(PropertyName = "wechatBind")]
        public bool? WechatBind { get; set; }

    }
}
