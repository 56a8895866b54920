namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// BackgroundImgVo
    /// </summary>
    public class BackgroundImgVo
    {
        /// <summary>
        /// Initializes a new instance of the BackgroundImgVo class.
        /// </summary>
        public BackgroundImgVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the BackgroundImgVo class.
        /// </summary>
        public BackgroundImgVo(string backgroundImgId = default(string), string imgName = default(string), int? memberOnly = default(int?), string thumbnailUrl = default(string))
        {
            // Every field is nullable; a response missing one leaves it null.
            BackgroundImgId = backgroundImgId;
            ImgName = imgName;
            MemberOnly = memberOnly;
            ThumbnailUrl = thumbnailUrl;
        }

        [JsonProperty(PropertyName = "backgroundImgId")]
        public string BackgroundImgId { get; set; }

        [JsonProperty(PropertyName = "imgName")]
        public string ImgName { get; set; }

        /// <summary>
        /// Kept as a nullable integer, so null has to be handled separately from any numeric value.
        /// </summary>
        [JsonProperty(PropertyName = "memberOnly")]
        public int? MemberOnly { get; set; }

        [JsonProperty(PropertyName = "thumbnailUrl")]
        public string ThumbnailUrl { get; set; }

    }
}
