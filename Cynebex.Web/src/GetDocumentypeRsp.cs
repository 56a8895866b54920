namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetDocumentypeRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetDocumentypeRsp class.
        /// </summary>
        public GetDocumentypeRsp()
        {
            // DocumentTypeVoList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetDocumentypeRsp class.
        /// </summary>
        public GetDocumentypeRsp(IList<DocumentTypeVo> documentTypeVoList = default(IList<DocumentTypeVo>))
        {
            DocumentTypeVoList = documentTypeVoList;
            // CustomInit runs after the assignment, so it can supply a default list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The class name spells "Documentype", but the JSON name "documentTypeVoList" is what
        /// binds the data.
        /// </summary>
        [JsonProperty(PropertyName = "documentTypeVoList")]
        public IList<DocumentTypeVo> DocumentTypeVoList { get; set; }

    }
}
