namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetQuestionListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetQuestionListRsp class.
        /// </summary>
        public GetQuestionListRsp()
        {
            // QuestionList and Total stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetQuestionListRsp class.
        /// </summary>
        public GetQuestionListRsp(IList<QuestionVo> questionList = default(IList<QuestionVo>), int? total = default(int?))
        {
            QuestionList = questionList;
            Total = total;
            // Total is stored independently of QuestionList.Count.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The list may hold only one page of questions, while Total counts all of them.
        /// </summary>
        [JsonProperty(PropertyName = "questionList")]
        public IList<QuestionVo> QuestionList { get; set; }

        /// <summary>
        /// This field is named "total", not "totalCount" as in the other list responses.
        /// </summary>
        [JsonProperty(PropertyName = "total")]
        public int? Total { get; set; }

    }
}
