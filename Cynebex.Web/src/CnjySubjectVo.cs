namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CnjySubjectVo
    /// </summary>
    public class CnjySubjectVo
    {
        /// <summary>
        /// Initializes a new instance of the CnjySubjectVo class.
        /// </summary>
        public CnjySubjectVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CnjySubjectVo class.
        /// </summary>
        public CnjySubjectVo(int? subjectId = default(int?), string subjectName = default(string))
        {
            // Both fields are nullable and left null when missing from the response.
            SubjectId = subjectId;
            SubjectName = subjectName;
        }

        [JsonProperty(PropertyName = "subjectId")]
        public int? SubjectId { get; set; }

        [JsonProperty(PropertyName = "subjectName")]
        public string SubjectName { get; set; }

    }
}
