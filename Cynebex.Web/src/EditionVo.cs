namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class EditionVo
    {
        /// <summary>
        /// Initializes a new instance of the EditionVo class.
        /// </summary>
        public EditionVo()
        {
            // Used by Json.NET; Id and Name remain null until read from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the EditionVo class.
        /// </summary>
        public EditionVo(int? id = default(int?), string name = default(string))
        {
            Id = id;
            Name = name;
            // CustomInit is called last so it sees the assigned Id and Name.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Id is nullable; a missing field gives null, not 0.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
