namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetChapterListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetChapterListRsp class.
        /// </summary>
        public GetChapterListRsp()
        {
            // ChapterVoList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetChapterListRsp class.
        /// </summary>
        public GetChapterListRsp(IList<ChapterVo> chapterVoList = default(IList<ChapterVo>))
        {
            ChapterVoList = chapterVoList;
            // CustomInit runs after the assignment, so it can supply a default.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// This maps "chapterVoList" to ChapterVo, which is distinct from GetChaptersRsp, where
        /// "chapterVos" maps to CnjyChapterVo.
        /// </summary>
        [JsonProperty(PropertyName = "chapterVoList")]
        public IList<ChapterVo> ChapterVoList { get; set; }

    }
}
