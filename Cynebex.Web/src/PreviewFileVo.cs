namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class PreviewFileVo
    {
        /// <summary>
        /// Initializes a new instance of the PreviewFileVo class.
        /// </summary>
        public PreviewFileVo()
        {
            // Builds an empty instance with both fields null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the PreviewFileVo class.
        /// </summary>
        public PreviewFileVo(string fileType = default(string), string fileUrl = default(string))
        {
            // FileType is a string here, unlike the int FileType of RecycleFileVo.
            FileType = fileType;
            FileUrl = fileUrl;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "fileType")]
        public string FileType { get; set; }

        [JsonProperty(PropertyName = "fileUrl")]
        public string FileUrl { get; set; }

    }
}
