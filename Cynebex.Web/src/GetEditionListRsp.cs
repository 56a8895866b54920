namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetEditionListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetEditionListRsp class.
        /// </summary>
        public GetEditionListRsp()
        {
            // EditionVoList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetEditionListRsp class.
        /// </summary>
        public GetEditionListRsp(IList<EditionVo> editionVoList = default(IList<EditionVo>))
        {
            EditionVoList = editionVoList;
            // CustomInit runs after the assignment, so it can replace a null list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Each element is an EditionVo; null means absent, and empty means no editions.
        /// </summary>
        [JsonProperty(PropertyName = "editionVoList")]
        public IList<EditionVo> EditionVoList { get; set; }

    }
}
