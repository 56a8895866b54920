namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class ResultCnjySubjectListRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultCnjySubjectListRsp class.
        /// </summary>
        public ResultCnjySubjectListRsp()
        {
            // Builds an empty wrapper; every field stays null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ResultCnjySubjectListRsp class.
        /// </summary>
        public ResultCnjySubjectListRsp(CnjySubjectListRsp data = default(CnjySubjectListRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Same wrapper layout as the other Result classes, with Data of type
            // CnjySubjectListRsp.
            Data = data;
            ErrorInfo = errorInfo;
            ReCode = reCode;
            ReMsg = reMsg;
            // Success is a nullable bool, so null is a third state besides true and false.
            Success = success;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Data may be null on failure, so check it before use.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public CnjySubjectListRsp Data { get; set; }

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
