namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// CnjyChapterVo
    /// </summary>
    public class CnjyChapterVo
    {
        /// <summary>
        /// Initializes a new instance of the CnjyChapterVo class.
        /// </summary>
        public CnjyChapterVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CnjyChapterVo class.
        /// </summary>
        public CnjyChapterVo(IList<CnjyChapterVo> childs = default(IList<CnjyChapterVo>), int? id = default(int?), string name = default(string))
        {
            // Children use the same type under the JSON key "childs", so renaming the key breaks
            // deserialization.
            Childs = childs;
            Id = id;
            Name = name;
        }

        [JsonProperty(PropertyName = "childs")]
        public IList<CnjyChapterVo> Childs { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
