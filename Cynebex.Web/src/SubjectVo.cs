using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// A subject entry with a nullable numeric id and a name; neither is checked.
    /// </summary>
    public class SubjectVo
    {
        /// <summary>
        /// Initializes a new instance of the SubjectVo class.
        /// </summary>
        public SubjectVo() { }

        /// <summary>
        /// Initializes a new instance of the SubjectVo class.
        /// </summary>
        public SubjectVo(int? id = default(int?), string name = default(string))
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// 学科id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// 学科名称
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
