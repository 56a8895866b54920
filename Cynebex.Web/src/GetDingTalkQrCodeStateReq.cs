namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetDingTalkQrCodeStateReq
    {
        /// <summary>
        /// Initializes a new instance of the GetDingTalkQrCodeStateReq class.
        /// </summary>
        public GetDingTalkQrCodeStateReq()
        {
            // Used by Json.NET; the fields stay null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetDingTalkQrCodeStateReq class.
        /// </summary>
        public GetDingTalkQrCodeStateReq(string gotoUrl = default(string), string pdmToken = default(string), string qrCodeUid = default(string))
        {
            GotoUrl = gotoUrl;
            PdmToken = pdmToken;
            QrCodeUid = qrCodeUid;
            // No Validate method exists here, so null fields are sent without any error being
            // raised.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The JSON names match the same fields in GetDingTalkQrCodeRsp; renaming one side breaks
        /// copying between them.
        /// </summary>
        [JsonProperty(PropertyName = "gotoUrl")]
        public string GotoUrl { get; set; }

        [JsonProperty(PropertyName = "pdmToken")]
        public string PdmToken { get; set; }

        /// <summary>
        /// QrCodeUid has no null check, unlike ShareId in the share requests.
        /// </summary>
        [JsonProperty(PropertyName = "qrCodeUid")]
        public string QrCodeUid { get; set; }

    }
}
