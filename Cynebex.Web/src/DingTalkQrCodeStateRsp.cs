namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// DingTalkQrCodeStateRsp
    /// </summary>
    public class DingTalkQrCodeStateRsp
    {
        /// <summary>
        /// Initializes a new instance of the DingTalkQrCodeStateRsp class.
        /// </summary>
        public DingTalkQrCodeStateRsp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DingTalkQrCodeStateRsp class.
        /// </summary>
        public DingTalkQrCodeStateRsp(string code = default(string), string data = default(string), string message = default(string), bool? success = default(bool?))
        {
            // Success is a nullable bool and Code is a string, so a missing flag reads as null,
            // not false.
            Code = code;
            Data = data;
            Message = message;
            Success = success;
        }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "data")]
        public string Data { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "success")]
        public bool? Success { get; set; }

    }
}
