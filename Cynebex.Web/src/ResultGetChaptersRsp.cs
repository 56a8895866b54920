/*
 * Envelope with a GetChaptersRsp payload in Data and the errorInfo, reCode, reMsg and success
 * fields. Newtonsoft.Json serializes each property under the key named in its attribute.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class ResultGetChaptersRsp
    {
        public ResultGetChaptersRsp()
        {
            CustomInit();
        }

        /// <summary>
        /// Copies the five arguments into their properties, then calls CustomInit. Any argument
        /// left out stays null.
        /// </summary>
        public ResultGetChaptersRsp(GetChaptersRsp data = default(GetChaptersRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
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
        public GetChaptersRsp Data { get; set; }

        [JsonProperty(PropertyName = "errorInfo")]
        public string ErrorInfo { get; set; }

        [JsonProperty(PropertyName = "reCode")]
        public int? ReCode { get; set; }

        [JsonProperty(PropertyName = "reMsg")]
        public string ReMsg { get; set; }

        /// <summary>
        /// Nullable bool, so a missing success key gives null rather than false.
        /// </summary>
        [JsonProperty(PropertyName = "success")]
        public bool? Success { get; set; }
    }
}
