namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// yun会话中红线图
    /// </summary>
    public partial class UserDrawingVo
    {
        /// <summary>
        /// Initializes a new instance of the UserDrawingVo class.
        /// </summary>
        public UserDrawingVo()
        {
            // All fields start null; nothing here checks that a drawing has an id or path.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserDrawingVo class.
        /// </summary>
        public UserDrawingVo(string drawingId = default(string), string drawingName = default(string), string filePath = default(string))
        {
            // FilePath is a path under the resource location, not a full address, so it must be
            // combined with a base before download.
            DrawingId = drawingId;
            DrawingName = drawingName;
            FilePath = filePath;
            // CustomInit runs last and can override the values just set.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 红线图id
        /// </summary>
        [JsonProperty(PropertyName = "drawingId")]
        public string DrawingId { get; set; }

        /// <summary>
        /// Gets or sets 红线图名称
        /// </summary>
        [JsonProperty(PropertyName = "drawingName")]
        public string DrawingName { get; set; }

        /// <summary>
        /// Gets or sets 红线图资源下路径
        /// </summary>
        [JsonProperty(PropertyName = "filePath")]
        public string FilePath { get; set; }

    }
}
