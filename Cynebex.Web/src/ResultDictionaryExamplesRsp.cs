namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class ResultDictionaryExamplesRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultDictionaryExamplesRsp class.
        /// </summary>
        public ResultDictionaryExamplesRsp()
        {
            // Builds an empty wrapper; every field stays null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ResultDictionaryExamplesRsp class.
        /// </summary>
        public ResultDictionaryExamplesRsp(DictionaryExamplesRsp data = default(DictionaryExamplesRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Same wrapper layout as the other Result classes, with Data of type
            // DictionaryExamplesRsp.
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
        /// Data may be null when the call failed, so check it before use.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public DictionaryExamplesRsp Data { get; set; }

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
