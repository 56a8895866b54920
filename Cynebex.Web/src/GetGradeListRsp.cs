namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetGradeListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetGradeListRsp class.
        /// </summary>
        public GetGradeListRsp()
        {
            // GradeVoList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetGradeListRsp class.
        /// </summary>
        public GetGradeListRsp(IList<GradeVo> gradeVoList = default(IList<GradeVo>))
        {
            GradeVoList = gradeVoList;
            // CustomInit runs after the assignment, so it sees the list passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Callers must handle both null, meaning absent, and empty, meaning no grades.
        /// </summary>
        [JsonProperty(PropertyName = "gradeVoList")]
        public IList<GradeVo> GradeVoList { get; set; }

    }
}
