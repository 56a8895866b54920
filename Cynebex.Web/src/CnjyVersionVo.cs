namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CnjyVersionVo
    /// </summary>
    public class CnjyVersionVo
    {
        /// <summary>
        /// Initializes a new instance of the CnjyVersionVo class.
        /// </summary>
        public CnjyVersionVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CnjyVersionVo class.
        /// </summary>
        public CnjyVersionVo(int? versionId = default(int?), string versionName = default(string))
        {
            // Both fields are nullable and left null when missing from the response.
            VersionId = versionId;
            VersionName = versionName;
        }

        [JsonProperty(PropertyName = "versionId")]
        public int? VersionId { get; set; }

        [JsonProperty(PropertyName = "versionName")]
        public string VersionName { get; set; }

    }
}
