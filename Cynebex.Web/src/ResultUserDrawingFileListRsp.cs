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
    public class ResultUserDrawingFileListRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultUserDrawingFileListRsp class.
        /// </summary>
        public ResultUserDrawingFileListRsp() { }

        /// <summary>
        /// Initializes a new instance of the ResultUserDrawingFileListRsp class.
        /// </summary>
        public ResultUserDrawingFileListRsp(UserDrawingFileListRsp data = default(UserDrawingFileListRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Data holds the drawing file list reply; a missing "data" field leaves it null rather
            // than an empty list.
            Data = data;
            ErrorInfo = errorInfo;
            // ReCode and Success are nullable, so a caller cannot treat null as failure or success
            // without choosing a rule.
            ReCode = reCode;
            ReMsg = reMsg;
            Success = success;
        }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public UserDrawingFileListRsp Data { get; set; }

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
