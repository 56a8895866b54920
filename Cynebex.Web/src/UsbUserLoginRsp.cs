using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// USB登录响应
    /// </summary>
    public class UsbUserLoginRsp
    {
        /// <summary>
        /// Initializes a new instance of the UsbUserLoginRsp class.
        /// </summary>
        public UsbUserLoginRsp() { }

        /// <summary>
        /// Initializes a new instance of the UsbUserLoginRsp class.
        /// </summary>
        public UsbUserLoginRsp(string token = default(string))
        {
            Token = token;
        }

        /// <summary>
        /// Token is null when the "token" key is missing from the reply.
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

    }
}
