using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 绑定USB
    /// </summary>
    public class UnBindReq
    {
        /// <summary>
        /// Initializes a new instance of the UnBindReq class.
        /// </summary>
        public UnBindReq() { }

        /// <summary>
        /// Initializes a new instance of the UnBindReq class.
        /// </summary>
        public UnBindReq(string serialNumber = default(string))
        {
            // SerialNumber is optional here, with no Validate method, so a null serial number is
            // sent as given.
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// USB序列号
        /// </summary>
        [JsonProperty(PropertyName = "serialNumber")]
        public string SerialNumber { get; set; }

    }
}
