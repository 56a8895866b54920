namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetDingTalkAppIdRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetDingTalkAppIdRsp class.
        /// </summary>
        public GetDingTalkAppIdRsp()
        {
            // All three strings stay null until read from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetDingTalkAppIdRsp class.
        /// </summary>
        public GetDingTalkAppIdRsp(string appId = default(string), string redirectUri = default(string), string state = default(string))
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
        /// AppId, RedirectUri and State are passed through unchanged; nothing here checks or
        /// encodes them.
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
