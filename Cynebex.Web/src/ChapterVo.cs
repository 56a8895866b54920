namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// ChapterVo
    /// </summary>
    public class ChapterVo
    {
        /// <summary>
        /// Initializes a new instance of the ChapterVo class.
        /// </summary>
        public ChapterVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ChapterVo class.
        /// </summary>
        public ChapterVo(IList<ChapterVo> children = default(IList<ChapterVo>), long? id = default(long?), string name = default(string))
        {
            Children = children;
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Children use the same type, so chapters form a tree; a null or empty list marks a leaf.
        /// </summary>
        [JsonProperty(PropertyName = "children")]
        public IList<ChapterVo> Children { get; set; }

        /// <summary>
        /// A 64-bit ID, unlike the 32-bit ID in ChapterPathVo and CnjyChapterVo.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
