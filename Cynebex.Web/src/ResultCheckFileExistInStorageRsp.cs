namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class ResultCheckFileExistInStorageRsp
    {
        /// <summary>
        /// Initializes a new instance of the ResultCheckFileExistInStorageRsp
        /// class.
        /// </summary>
        public ResultCheckFileExistInStorageRsp()
        {
            // Builds an empty wrapper; every field stays null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ResultCheckFileExistInStorageRsp
        /// class.
        /// </summary>
        public ResultCheckFileExistInStorageRsp(CheckFileExistInStorageRsp data = default(CheckFileExistInStorageRsp), string errorInfo = default(string), int? reCode = default(int?), string reMsg = default(string), bool? success = default(bool?))
        {
            // Data is stored as given and can be null, for instance when the call failed.
            Data = data;
            ErrorInfo = errorInfo;
            ReCode = reCode;
            ReMsg = reMsg;
            // Success is nullable, so null is a third state besides true and false.
            Success = success;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "data")]
        public CheckFileExistInStorageRsp Data { get; set; }

        [JsonProperty(PropertyName = "errorInfo")]
        public string ErrorInfo { get; set; }

        /// <summary>
        /// ReCode and ReMsg carry the server's result code and message beside ErrorInfo.
        /// </summary>
        [JsonProperty(PropertyName = "reCode")]
        public int? ReCode { get; set; }

        [JsonProperty(PropertyName = "reMsg")]
        public string ReMsg { get; set; }

        [JsonProperty(PropertyName = "success")]
        public bool? Success { get; set; }

    }
}
