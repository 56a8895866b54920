using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享用户白板（云盘）
    /// </summary>
    public class ShareUserFileRsp
    {
        /// <summary>
        /// Initializes a new instance of the ShareUserFileRsp class.
        /// </summary>
        public ShareUserFileRsp() { }

        /// <summary>
        /// Initializes a new instance of the ShareUserFileRsp class.
        /// </summary>
        public ShareUserFileRsp(string url = default(string))
        {
            // Url is null when the reply omits the "url" key.
            Url = url;
        }

        /// <summary>
        /// 文件的访问URL
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }

    }
}
