namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class ResultCheckNewVersionRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultCheckNewVersionRsp class.
        /// </summary>
        public ResultCheckNewVersionRsp()
        {
            // Builds an empty wrapper; every field stays null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ResultCheckNewVersionRsp class.
        /// </summary>
        public ResultCheckNewVersionRsp(CheckNewVersionRsp data = default(CheckNewVersionRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // The five fields match the other Result wrappers; only the type of Data differs.
            Data = data;
            ErrorInfo = errorInfo;
            ReCode = reCode;
            ReMsg = reMsg;
            // Success is a nullable bool, so check HasValue before reading it.
            Success = success;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Data may be null when Success is false or missing, so check it before use.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public CheckNewVersionRsp Data { get; set; }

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
