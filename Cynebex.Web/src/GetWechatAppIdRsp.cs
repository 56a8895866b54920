namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetWechatAppIdRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetWechatAppIdRsp class.
        /// </summary>
        public GetWechatAppIdRsp()
        {
            // All three strings stay null until read from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetWechatAppIdRsp class.
        /// </summary>
        public GetWechatAppIdRsp(string appId = default(string), string redirectUri = default(string), string state = default(string))
        {
            AppId = appId;
            RedirectUri = redirectUri;
            State = state;
            // CustomInit runs after all three values are set.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The fields mirror GetDingTalkAppIdRsp by name and type, but the two classes are separate
        /// and are not interchangeable.
        /// </summary>
        [JsonProperty(PropertyName = "appId")]
        public string AppId { get; set; }

        [JsonProperty(PropertyName = "redirectUri")]
        public string RedirectUri { get; set; }

        /// <summary>
        /// State is a plain string; any comparison against a later callback is made outside this
        /// class.
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

    }
}
