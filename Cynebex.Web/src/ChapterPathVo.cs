namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// ChapterPathVo
    /// </summary>
    public class ChapterPathVo
    {
        /// <summary>
        /// Initializes a new instance of the ChapterPathVo class.
        /// </summary>
        public ChapterPathVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ChapterPathVo class.
        /// </summary>
        public ChapterPathVo(int? id = default(int?), string name = default(string))
        {
            // The ID here is a 32-bit int, while ChapterVo uses a 64-bit long.
            Id = id;
            Name = name;
        }

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
