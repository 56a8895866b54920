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
    public class ResultStartLiveRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultStartLiveRsp class.
        /// </summary>
        public ResultStartLiveRsp() { }

        /// <summary>
        /// Initializes a new instance of the ResultStartLiveRsp class.
        /// </summary>
        public ResultStartLiveRsp(StartLiveRsp data = default(StartLiveRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // The constructor only copies its arguments; nothing here checks that Success agrees
            // with ReCode or that Data is set when the call succeeded, so callers must test both.
            Data = data;
            ErrorInfo = errorInfo;
            // ReCode, ReMsg and Success are nullable so a reply that omits them deserializes as
            // null rather than as zero or false.
            ReCode = reCode;
            ReMsg = reMsg;
            Success = success;
        }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public StartLiveRsp Data { get; set; }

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
