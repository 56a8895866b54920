namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetUploadUrlRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUploadUrlRsp class.
        /// </summary>
        public GetUploadUrlRsp()
        {
            // ObjectName and Url stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUploadUrlRsp class.
        /// </summary>
        public GetUploadUrlRsp(string objectName = default(string), string url = default(string))
        {
            ObjectName = objectName;
            Url = url;
            // CustomInit runs after both values are set.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// ObjectName and Url are returned together and kept as received; nothing here checks that
        /// they match.
        /// </summary>
        [JsonProperty(PropertyName = "objectName")]
        public string ObjectName { get; set; }

        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }

    }
}
