namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetSubjectListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetSubjectListRsp class.
        /// </summary>
        public GetSubjectListRsp()
        {
            // SubjectVoList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetSubjectListRsp class.
        /// </summary>
        public GetSubjectListRsp(IList<SubjectVo> subjectVoList = default(IList<SubjectVo>))
        {
            SubjectVoList = subjectVoList;
            // CustomInit runs after the assignment, so it can supply a default list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Callers must handle both null, meaning absent, and empty, meaning no subjects.
        /// </summary>
        [JsonProperty(PropertyName = "subjectVoList")]
        public IList<SubjectVo> SubjectVoList { get; set; }

    }
}
