namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetPreviewFileRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetPreviewFileRsp class.
        /// </summary>
        public GetPreviewFileRsp()
        {
            // PreviewVos stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetPreviewFileRsp class.
        /// </summary>
        public GetPreviewFileRsp(IList<PreviewVo> previewVos = default(IList<PreviewVo>))
        {
            PreviewVos = previewVos;
            // CustomInit runs after the assignment, so it can replace a null list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Callers must handle both null, meaning absent, and empty, meaning no previews.
        /// </summary>
        [JsonProperty(PropertyName = "previewVos")]
        public IList<PreviewVo> PreviewVos { get; set; }

    }
}
