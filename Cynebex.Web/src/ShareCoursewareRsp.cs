using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享课件
    /// </summary>
    public class ShareCoursewareRsp
    {
        /// <summary>
        /// Initializes a new instance of the ShareCoursewareRsp class.
        /// </summary>
        public ShareCoursewareRsp() { }

        /// <summary>
        /// Initializes a new instance of the ShareCoursewareRsp class.
        /// </summary>
        public ShareCoursewareRsp(string code = default(string))
        {
            // Code is whatever string the server returns; it is null when the "code" key is
            // missing.
            Code = code;
        }

        /// <summary>
        /// 二维码base编码
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

    }
}
