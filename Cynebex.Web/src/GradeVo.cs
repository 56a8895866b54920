namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class GradeVo
    {
        /// <summary>
        /// Initializes a new instance of the GradeVo class.
        /// </summary>
        public GradeVo()
        {
            // Builds an empty instance; both properties stay null until set or filled by
            // deserialization.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GradeVo class.
        /// </summary>
        public GradeVo(int? id = default(int?), string name = default(string))
        {
            // Id is nullable, so a missing "id" in the JSON gives null rather than zero.
            Id = id;
            Name = name;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
