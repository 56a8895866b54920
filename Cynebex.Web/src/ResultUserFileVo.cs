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
    public class ResultUserFileVo
    {
        /// <summary>
        /// Initializes a new instance of the ResultUserFileVo class.
        /// </summary>
        public ResultUserFileVo() { }

        /// <summary>
        /// Initializes a new instance of the ResultUserFileVo class.
        /// </summary>
        public ResultUserFileVo(UserFileVo data = default(UserFileVo), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Data holds a single user file; it stays null whenever the JSON omits "data", so
            // check it before use.
            Data = data;
            ErrorInfo = errorInfo;
            // ReCode, ReMsg and Success come straight from the JSON keys named on each property,
            // with null for any absent key.
            ReCode = reCode;
            ReMsg = reMsg;
            Success = success;
        }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public UserFileVo Data { get; set; }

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
