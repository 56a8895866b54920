namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// ConditionItemVo
    /// </summary>
    public class ConditionItemVo
    {
        /// <summary>
        /// Initializes a new instance of the ConditionItemVo class.
        /// </summary>
        public ConditionItemVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ConditionItemVo class.
        /// </summary>
        public ConditionItemVo(int? id = default(int?), string name = default(string))
        {
            // A 32-bit nullable ID paired with a display name, used as one entry in each
            // ConditionVo list.
            Id = id;
            Name = name;
        }

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
