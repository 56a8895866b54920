namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// CnjySubjectListRsp
    /// </summary>
    public class CnjySubjectListRsp
    {
        /// <summary>
        /// Initializes a new instance of the CnjySubjectListRsp class.
        /// </summary>
        public CnjySubjectListRsp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CnjySubjectListRsp class.
        /// </summary>
        public CnjySubjectListRsp(IList<CnjySubjectVo> subjectVoList = default(IList<CnjySubjectVo>))
        {
            // Null when the response has no list; callers must check before iterating.
            SubjectVoList = subjectVoList;
        }

        [JsonProperty(PropertyName = "subjectVoList")]
        public IList<CnjySubjectVo> SubjectVoList { get; set; }

    }
}
