namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// CnjyTypeVo
    /// </summary>
    public class CnjyTypeVo
    {
        /// <summary>
        /// Initializes a new instance of the CnjyTypeVo class.
        /// </summary>
        public CnjyTypeVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CnjyTypeVo class.
        /// </summary>
        public CnjyTypeVo(long? id = default(long?), string name = default(string))
        {
            // A 64-bit ID, wider than the 32-bit IDs used by the other ID and name types.
            Id = id;
            Name = name;
        }

        [JsonProperty(PropertyName = "id")]
        public long? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
