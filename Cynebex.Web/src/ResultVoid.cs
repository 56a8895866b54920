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
    public class ResultVoid
    {
        /// <summary>
        /// Initializes a new instance of the ResultVoid class.
        /// </summary>
        public ResultVoid() { }

        /// <summary>
        /// Initializes a new instance of the ResultVoid class.
        /// </summary>
        public ResultVoid(string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // This result has no Data member, so only the status fields are read; any "data" key
            // in the reply is not mapped onto this class.
            ErrorInfo = errorInfo;
            ReCode = reCode;
            // ReMsg and Success are nullable, so a reply that drops them yields null, not an empty
            // string or false.
            ReMsg = reMsg;
            Success = success;
        }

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
