namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class ProvinceVo
    {
        /// <summary>
        /// Initializes a new instance of the ProvinceVo class.
        /// </summary>
        public ProvinceVo()
        {
            // Builds an empty instance with both fields null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ProvinceVo class.
        /// </summary>
        public ProvinceVo(int? id = default(int?), string name = default(string))
        {
            // Id is a nullable int; a missing "id" gives null rather than 0.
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
