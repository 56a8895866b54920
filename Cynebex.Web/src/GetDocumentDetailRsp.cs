namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetDocumentDetailRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetDocumentDetailRsp class.
        /// </summary>
        public GetDocumentDetailRsp()
        {
            // DocumentDetailVo stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetDocumentDetailRsp class.
        /// </summary>
        public GetDocumentDetailRsp(DocumentDetailVo documentDetailVo = default(DocumentDetailVo))
        {
            DocumentDetailVo = documentDetailVo;
            // CustomInit runs after the assignment, so it sees the object passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// A null value means the field was absent; callers must check for null before reading
        /// nested values.
        /// </summary>
        [JsonProperty(PropertyName = "documentDetailVo")]
        public DocumentDetailVo DocumentDetailVo { get; set; }

    }
}
