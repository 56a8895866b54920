namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetBackgroundImgListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetBackgroundImgListRsp class.
        /// </summary>
        public GetBackgroundImgListRsp()
        {
            // Both BackgroundImgList and TotalCount stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetBackgroundImgListRsp class.
        /// </summary>
        public GetBackgroundImgListRsp(IList<BackgroundImgVo> backgroundImgList = default(IList<BackgroundImgVo>), int? totalCount = default(int?))
        {
            BackgroundImgList = backgroundImgList;
            // TotalCount is stored separately from the list; nothing here ties it to the list's
            // Count.
            TotalCount = totalCount;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// A null list means the field was absent, and an empty list means no images were returned.
        /// </summary>
        [JsonProperty(PropertyName = "backgroundImgList")]
        public IList<BackgroundImgVo> BackgroundImgList { get; set; }

        /// <summary>
        /// TotalCount may exceed BackgroundImgList.Count, for example 40 in total with only 10 in
        /// this response.
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int? TotalCount { get; set; }

    }
}
