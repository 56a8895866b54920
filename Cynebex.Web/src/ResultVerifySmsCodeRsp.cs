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
    public class ResultVerifySmsCodeRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultVerifySmsCodeRsp class.
        /// </summary>
        public ResultVerifySmsCodeRsp() { }

        /// <summary>
        /// Initializes a new instance of the ResultVerifySmsCodeRsp class.
        /// </summary>
        public ResultVerifySmsCodeRsp(VerifySmsCodeRsp data = default(VerifySmsCodeRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Data holds the SMS check result; it may be null even when Success is not false, as
            // nothing here ties the two.
            Data = data;
            ErrorInfo = errorInfo;
            // Nullable ReCode keeps an omitted code apart from a sent zero.
            ReCode = reCode;
            ReMsg = reMsg;
            Success = success;
        }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public VerifySmsCodeRsp Data { get; set; }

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
