using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// result
    /// </summary>
    public class ResultUsbUserLoginRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultUsbUserLoginRsp class.
        /// </summary>
        public ResultUsbUserLoginRsp() { }

        /// <summary>
        /// Initializes a new instance of the ResultUsbUserLoginRsp class.
        /// </summary>
        public ResultUsbUserLoginRsp(UsbUserLoginRsp data = default(UsbUserLoginRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Data carries the USB login token object; it stays null whenever the reply has no
            // "data" field, so check it before reading Token.
            Data = data;
            ErrorInfo = errorInfo;
            // ReCode is an int? so an absent code is null, distinct from an explicit zero sent by
            // the server.
            ReCode = reCode;
            ReMsg = reMsg;
            Success = success;
        }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public UsbUserLoginRsp Data { get; set; }

        /// <summary>
        /// Gets or sets the errorInfo
        /// </summary>
        [JsonProperty(PropertyName = "errorInfo")]
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Gets or sets the reCode
        /// </summary>
        [JsonProperty(PropertyName = "reCode")]
        public int? ReCode { get; set; }

        /// <summary>
        /// Gets or sets the reMsg
        /// </summary>
        [JsonProperty(PropertyName = "reMsg")]
        public string ReMsg { get; set; }

        /// <summary>
        /// Gets or sets the success
        /// </summary>
        [JsonProperty(PropertyName = "success")]
        public bool? Success { get; set; }

    }
}
