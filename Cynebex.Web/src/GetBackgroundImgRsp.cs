namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetBackgroundImgRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetBackgroundImgRsp class.
        /// </summary>
        public GetBackgroundImgRsp()
        {
            // ImgUrl stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetBackgroundImgRsp class.
        /// </summary>
        public GetBackgroundImgRsp(string imgUrl = default(string))
        {
            ImgUrl = imgUrl;
            // CustomInit runs after the assignment, so it can see or override ImgUrl.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The value is kept exactly as received; nothing checks that it is a well-formed URL.
        /// </summary>
        [JsonProperty(PropertyName = "imgUrl")]
        public string ImgUrl { get; set; }

    }
}
