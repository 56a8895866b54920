namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class LanguageVo
    {
        /// <summary>
        /// Initializes a new instance of the LanguageVo class.
        /// </summary>
        public LanguageVo()
        {
            // Builds an empty instance with both fields null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the LanguageVo class.
        /// </summary>
        public LanguageVo(string desc = default(string), string name = default(string))
        {
            // Both values are stored as given, with no check or trimming.
            Desc = desc;
            Name = name;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Desc maps to "desc"; the short JSON name is kept because the attribute fixes it.
        /// </summary>
        [JsonProperty(PropertyName = "desc")]
        public string Desc { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
