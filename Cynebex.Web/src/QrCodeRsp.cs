namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class QrCodeRsp
    {
        /// <summary>
        /// Initializes a new instance of the QrCodeRsp class.
        /// </summary>
        public QrCodeRsp()
        {
            // Builds an empty instance with both fields null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the QrCodeRsp class.
        /// </summary>
        public QrCodeRsp(string outTradeNo = default(string), string qrCode = default(string))
        {
            // OutTradeNo and QrCode arrive together, so the code shown can be matched to its trade
            // number later.
            OutTradeNo = outTradeNo;
            QrCode = qrCode;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "outTradeNo")]
        public string OutTradeNo { get; set; }

        [JsonProperty(PropertyName = "qrCode")]
        public string QrCode { get; set; }

    }
}
