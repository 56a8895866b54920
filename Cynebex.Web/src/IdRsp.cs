namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class IdRsp
    {
        /// <summary>
        /// Initializes a new instance of the IdRsp class.
        /// </summary>
        public IdRsp()
        {
            // Builds an empty instance with both fields null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the IdRsp class.
        /// </summary>
        public IdRsp(string id = default(string), string name = default(string))
        {
            // Id is a string here, unlike the int ids of GradeVo and ProvinceVo, so numeric ids
            // are not parsed.
            Id = id;
            Name = name;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
