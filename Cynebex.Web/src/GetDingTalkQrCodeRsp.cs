namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetDingTalkQrCodeRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetDingTalkQrCodeRsp class.
        /// </summary>
        public GetDingTalkQrCodeRsp()
        {
            // All six strings stay null until read from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetDingTalkQrCodeRsp class.
        /// </summary>
        public GetDingTalkQrCodeRsp(string gotoUrl = default(string), string pdmToken = default(string), string qrCode = default(string), string qrCodeStateQueryUrl = default(string), string qrCodeUid = default(string), string state = default(string))
        {
            GotoUrl = gotoUrl;
            PdmToken = pdmToken;
            QrCode = qrCode;
            QrCodeStateQueryUrl = qrCodeStateQueryUrl;
            QrCodeUid = qrCodeUid;
            State = state;
            // CustomInit runs after every value is set, so it can read or override them.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// GotoUrl, PdmToken and QrCodeUid share their JSON names with GetDingTalkQrCodeStateReq,
        /// so values can be copied across one to one.
        /// </summary>
        [JsonProperty(PropertyName = "gotoUrl")]
        public string GotoUrl { get; set; }

        [JsonProperty(PropertyName = "pdmToken")]
        public string PdmToken { get; set; }

        /// <summary>
        /// QrCode is stored exactly as received; nothing here decodes or validates it.
        /// </summary>
        [JsonProperty(PropertyName = "qrCode")]
        public string QrCode { get; set; }

        /// <summary>
        /// This is a URL supplied by the service; nothing here builds, checks or calls it.
        /// </summary>
        [JsonProperty(PropertyName = "qrCodeStateQueryUrl")]
        public string QrCodeStateQueryUrl { get; set; }

        [JsonProperty(PropertyName = "qrCodeUid")]
        public string QrCodeUid { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

    }
}
