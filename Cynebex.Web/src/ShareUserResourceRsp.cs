using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享网盘文件
    /// </summary>
    public class ShareUserResourceRsp
    {
        /// <summary>
        /// Initializes a new instance of the ShareUserResourceRsp class.
        /// </summary>
        public ShareUserResourceRsp() { }

        /// <summary>
        /// Initializes a new instance of the ShareUserResourceRsp class.
        /// </summary>
        public ShareUserResourceRsp(string url = default(string))
        {
            // Url is null when the reply has no "url" key.
            Url = url;
        }

        /// <summary>
        /// 文件的访问URL
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }

    }
}
