namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetDocumentListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetDocumentListRsp class.
        /// </summary>
        public GetDocumentListRsp()
        {
            // Both DocumentVoList and TotalCount stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetDocumentListRsp class.
        /// </summary>
        public GetDocumentListRsp(IList<DocumentVo> documentVoList = default(IList<DocumentVo>), int? totalCount = default(int?))
        {
            DocumentVoList = documentVoList;
            // TotalCount is stored independently of the list; nothing here ties it to the list's
            // Count.
            TotalCount = totalCount;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Each element is a DocumentVo; a null list means absent, and an empty list means no
        /// documents.
        /// </summary>
        [JsonProperty(PropertyName = "documentVoList")]
        public IList<DocumentVo> DocumentVoList { get; set; }

        /// <summary>
        /// TotalCount can be larger than DocumentVoList.Count when a response returns one page of
        /// results.
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int? TotalCount { get; set; }

    }
}
