namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetOssTokenRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetOssTokenRsp class.
        /// </summary>
        public GetOssTokenRsp()
        {
            // All five fields stay null until read from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetOssTokenRsp class.
        /// </summary>
        public GetOssTokenRsp(string accessId = default(string), string dir = default(string), string host = default(string), string policy = default(string), string signature = default(string))
        {
            AccessId = accessId;
            Dir = dir;
            Host = host;
            Policy = policy;
            Signature = signature;
            // CustomInit runs after every value is set, so it can read or override them.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// These values are passed through unchanged; nothing here builds or checks them.
        /// </summary>
        [JsonProperty(PropertyName = "accessId")]
        public string AccessId { get; set; }

        [JsonProperty(PropertyName = "dir")]
        public string Dir { get; set; }

        [JsonProperty(PropertyName = "host")]
        public string Host { get; set; }

        /// <summary>
        /// Policy and Signature are stored exactly as the service returns them; editing either one
        /// here would invalidate their pairing.
        /// </summary>
        [JsonProperty(PropertyName = "policy")]
        public string Policy { get; set; }

        /// <summary>
        /// Signature is kept as an opaque string.
        /// </summary>
        [JsonProperty(PropertyName = "signature")]
        public string Signature { get; set; }

    }
}
