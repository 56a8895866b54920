namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class ResultCheckPhoneRegisterRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultCheckPhoneRegisterRsp class.
        /// </summary>
        public ResultCheckPhoneRegisterRsp()
        {
            // Builds an empty wrapper; every field stays null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ResultCheckPhoneRegisterRsp class.
        /// </summary>
        public ResultCheckPhoneRegisterRsp(CheckPhoneRegisterRsp data = default(CheckPhoneRegisterRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Same wrapper layout as the other Result classes; only the type of Data differs.
            Data = data;
            ErrorInfo = errorInfo;
            ReCode = reCode;
            ReMsg = reMsg;
            // Success is a nullable bool; a missing "success" reads as null rather than false.
            Success = success;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Data may be null, so read ReCode or Success before using it.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public CheckPhoneRegisterRsp Data { get; set; }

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
