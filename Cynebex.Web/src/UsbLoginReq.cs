using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// USB登录
    /// </summary>
    public class UsbLoginReq
    {
        /// <summary>
        /// Initializes a new instance of the UsbLoginReq class.
        /// </summary>
        public UsbLoginReq() { }

        /// <summary>
        /// Initializes a new instance of the UsbLoginReq class.
        /// </summary>
        public UsbLoginReq(string serialNumber = default(string))
        {
            // SerialNumber is optional here and there is no Validate, so a null value is sent as
            // given.
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// USB序列号
        /// </summary>
        [JsonProperty(PropertyName = "serialNumber")]
        public string SerialNumber { get; set; }

    }
}
