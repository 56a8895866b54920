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
    public class Resultstring
    {
        /// <summary>
        /// Initializes a new instance of the Resultstring class.
        /// </summary>
        public Resultstring() { }

        /// <summary>
        /// Initializes a new instance of the Resultstring class.
        /// </summary>
        public Resultstring(string data = default(string), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Data is a plain string here, and a missing "data" field leaves it null, the same as
            // the default argument.
            Data = data;
            ErrorInfo = errorInfo;
            // Every field is nullable; a reply that drops "success" gives null, which a caller
            // reading it as a bool must handle.
            ReCode = reCode;
            ReMsg = reMsg;
            Success = success;
        }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public string Data { get; set; }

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
