namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetProjectionQrCodeRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetProjectionQrCodeRsp class.
        /// </summary>
        public GetProjectionQrCodeRsp()
        {
            // QrCodeBase64 stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetProjectionQrCodeRsp class.
        /// </summary>
        public GetProjectionQrCodeRsp(string qrCodeBase64 = default(string))
        {
            QrCodeBase64 = qrCodeBase64;
            // CustomInit runs after the assignment, so it sees the value passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The string is kept exactly as received; nothing here decodes or checks it as Base64.
        /// </summary>
        [JsonProperty(PropertyName = "qrCodeBase64")]
        public string QrCodeBase64 { get; set; }

    }
}
