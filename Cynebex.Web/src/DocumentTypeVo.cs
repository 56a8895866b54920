namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// DocumentTypeVo
    /// </summary>
    public class DocumentTypeVo
    {
        /// <summary>
        /// Initializes a new instance of the DocumentTypeVo class.
        /// </summary>
        public DocumentTypeVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DocumentTypeVo class.
        /// </summary>
        public DocumentTypeVo(int? id = default(int?), string name = default(string))
        {
            // A 32-bit nullable ID paired with a display name; either may be null.
            Id = id;
            Name = name;
        }

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
