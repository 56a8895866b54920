/*
 * Envelopes a ShareCoursewareRsp payload with errorInfo, reCode, reMsg and success.
 * Newtonsoft.Json reads and writes each property under the key named in its attribute.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class ResultShareCoursewareRsp
    {
        /// <summary>
        /// This constructor is used by deserialization. Properties whose keys are missing from the
        /// JSON stay null.
        /// </summary>
        public ResultShareCoursewareRsp()
        {
            CustomInit();
        }

        /// <summary>
        /// All arguments are optional; for example, new ResultShareCoursewareRsp(reMsg: m) sets
        /// only ReMsg. CustomInit is called last.
        /// </summary>
        public ResultShareCoursewareRsp(ShareCoursewareRsp data = default(ShareCoursewareRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            Data = data;
            ErrorInfo = errorInfo;
            ReCode = reCode;
            ReMsg = reMsg;
            Success = success;
            CustomInit();
        }

        partial void CustomInit();

        [JsonProperty(PropertyName = "data")]
        public ShareCoursewareRsp Data { get; set; }

        [JsonProperty(PropertyName = "errorInfo")]
        public string ErrorInfo { get; set; }

        [JsonProperty(PropertyName = "reCode")]
        public int? ReCode { get; set; }

        [JsonProperty(PropertyName = "reMsg")]
        public string ReMsg { get; set; }

        [JsonProperty(PropertyName = "success")]
        public bool? Success { get; set; }
    }
}
