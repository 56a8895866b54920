namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// yun会话中资源
    /// </summary>
    public partial class UserResourceVo
    {
        /// <summary>
        /// Initializes a new instance of the UserResourceVo class.
        /// </summary>
        public UserResourceVo()
        {
            // All fields start null; nothing checks that ResourceType is 0 or 1.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserResourceVo class.
        /// </summary>
        public UserResourceVo(System.DateTime? createTime = default(System.DateTime?), string resourceId = default(string), string resourceName = default(string), string resourcePath = default(string), int? resourceType = default(int?), System.DateTime? updateTime = default(System.DateTime?))
        {
            // ResourceType 0 is a marked-up drawing and 1 is courseware, while the id, name and
            // path comments describe drawings only.
            CreateTime = createTime;
            ResourceId = resourceId;
            ResourceName = resourceName;
            // ResourcePath is a path under the resource location and needs a base before use.
            ResourcePath = resourcePath;
            ResourceType = resourceType;
            UpdateTime = updateTime;
            // CustomInit runs after assignment and may override these values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 创建时间
        /// </summary>
        [JsonProperty(PropertyName = "createTime")]
        public System.DateTime? CreateTime { get; set; }

        /// <summary>
        /// Gets or sets 红线图id
        /// </summary>
        [JsonProperty(PropertyName = "resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// Gets or sets 红线图名称
        /// </summary>
        [JsonProperty(PropertyName = "resourceName")]
        public string ResourceName { get; set; }

        /// <summary>
        /// Gets or sets 红线图资源下路径
        /// </summary>
        [JsonProperty(PropertyName = "resourcePath")]
        public string ResourcePath { get; set; }

        /// <summary>
        /// Gets or sets 资源类型：0 红线图 ，1课件
        /// </summary>
        [JsonProperty(PropertyName = "resourceType")]
        public int? ResourceType { get; set; }

        /// <summary>
        /// Gets or sets 更新时间
        /// </summary>
        [JsonProperty(PropertyName = "updateTime")]
        public System.DateTime? UpdateTime { get; set; }

    }
}
