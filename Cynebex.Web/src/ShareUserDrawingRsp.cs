using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享白板
    /// </summary>
    public class ShareUserDrawingRsp
    {
        /// <summary>
        /// Initializes a new instance of the ShareUserDrawingRsp class.
        /// </summary>
        public ShareUserDrawingRsp() { }

        /// <summary>
        /// Initializes a new instance of the ShareUserDrawingRsp class.
        /// </summary>
        public ShareUserDrawingRsp(string qrCode = default(string))
        {
            // QrCode is taken from the "qrCode" key as sent and is null when that key is absent.
            QrCode = qrCode;
        }

        /// <summary>
        /// base64编码的图片
        /// </summary>
        [JsonProperty(PropertyName = "qrCode")]
        public string QrCode { get; set; }

    }
}
