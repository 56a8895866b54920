namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class GetWechatQrCodeRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetWechatQrCodeRsp class.
        /// </summary>
        public GetWechatQrCodeRsp()
        {
            // CustomInit is a partial method with no body shown, so the call compiles away unless
            // another part of the class supplies it.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetWechatQrCodeRsp class.
        /// </summary>
        public GetWechatQrCodeRsp(string qrCode = default(string), string qrCodeStateQueryUrl = default(string), string qrCodeUid = default(string), string state = default(string))
        {
            // Every argument is optional, so any property left out stays null rather than holding
            // a default value.
            QrCode = qrCode;
            QrCodeStateQueryUrl = qrCodeStateQueryUrl;
            QrCodeUid = qrCodeUid;
            State = state;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// JSON names are fixed by the attributes, so renaming a C# property does not change the
        /// wire format.
        /// </summary>
        [JsonProperty(PropertyName = "qrCode")]
        public string QrCode { get; set; }

        [JsonProperty(PropertyName = "qrCodeStateQueryUrl")]
        public string QrCodeStateQueryUrl { get; set; }

        [JsonProperty(PropertyName = "qrCodeUid")]
        public string QrCodeUid { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

    }
}
