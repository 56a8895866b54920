namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// ys会话中红线图附件
    /// </summary>
    public partial class UserDrawingFileVo
    {
        /// <summary>
        /// Initializes a new instance of the UserDrawingFileVo class.
        /// </summary>
        public UserDrawingFileVo()
        {
            // Both fields start null; ImgBase64 may be large because it holds a whole image as
            // text.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserDrawingFileVo class.
        /// </summary>
        public UserDrawingFileVo(string fileId = default(string), string imgBase64 = default(string))
        {
            // ImgBase64 is kept as a string and is not decoded here; decoding happens wherever the
            // image is shown.
            FileId = fileId;
            ImgBase64 = imgBase64;
            // CustomInit runs after assignment and may override these values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 图附件id
        /// </summary>
        [JsonProperty(PropertyName = "fileId")]
        public string FileId { get; set; }

        /// <summary>
        /// Gets or sets 红线图图片base64编码
        /// </summary>
        [JsonProperty(PropertyName = "imgBase64")]
        public string ImgBase64 { get; set; }
    }
}
