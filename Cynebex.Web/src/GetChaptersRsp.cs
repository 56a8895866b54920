namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetChaptersRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetChaptersRsp class.
        /// </summary>
        public GetChaptersRsp()
        {
            // ChapterVos stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetChaptersRsp class.
        /// </summary>
        public GetChaptersRsp(IList<CnjyChapterVo> chapterVos = default(IList<CnjyChapterVo>))
        {
            ChapterVos = chapterVos;
            // CustomInit runs after the assignment, so it sees the list passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// This maps "chapterVos" to CnjyChapterVo; do not confuse it with "chapterVoList" in
        /// GetChapterListRsp.
        /// </summary>
        [JsonProperty(PropertyName = "chapterVos")]
        public IList<CnjyChapterVo> ChapterVos { get; set; }

    }
}
