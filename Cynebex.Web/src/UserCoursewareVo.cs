namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// 课件对象
    /// </summary>
    public partial class UserCoursewareVo
    {
        /// <summary>
        /// Initializes a new instance of the UserCoursewareVo class.
        /// </summary>
        public UserCoursewareVo()
        {
            // Collections stay null unless assigned, so FileList and SonList must be null-checked
            // before use.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserCoursewareVo class.
        /// </summary>
        public UserCoursewareVo(string clientVersion = default(string), System.DateTime? createTime = default(System.DateTime?), string documentVersion = default(string), IList<UserCoursewareFileVo> fileList = default(IList<UserCoursewareFileVo>), string hash = default(string), string id = default(string), string name = default(string), string parentId = default(string), string parentName = default(string), IList<UserCoursewareVo> sonList = default(IList<UserCoursewareVo>), long? totalSize = default(long?), int? type = default(int?), System.DateTime? updateTime = default(System.DateTime?), int? version = default(int?))
        {
            // Instances form a tree through SonList; a folder with type 0 holds child courseware,
            // and ParentId of -1 marks the top level.
            ClientVersion = clientVersion;
            CreateTime = createTime;
            DocumentVersion = documentVersion;
            FileList = fileList;
            Hash = hash;
            Id = id;
            Name = name;
            ParentId = parentId;
            ParentName = parentName;
            SonList = sonList;
            TotalSize = totalSize;
            Type = type;
            UpdateTime = updateTime;
            Version = version;
            // CustomInit runs last and may replace any value set above.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 客户端版本
        /// </summary>
        [JsonProperty(PropertyName = "clientVersion")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// Gets or sets 创建时间
        /// </summary>
        [JsonProperty(PropertyName = "createTime")]
        public System.DateTime? CreateTime { get; set; }

        /// <summary>
        /// Gets or sets 文件版本
        /// </summary>
        [JsonProperty(PropertyName = "documentVersion")]
        public string DocumentVersion { get; set; }

        /// <summary>
        /// Gets or sets 文件资源列表
        /// </summary>
        [JsonProperty(PropertyName = "fileList")]
        public IList<UserCoursewareFileVo> FileList { get; set; }

        /// <summary>
        /// Gets or sets 课件包整体的hash值
        /// </summary>
        [JsonProperty(PropertyName = "hash")]
        public string Hash { get; set; }

        /// <summary>
        /// Gets or sets 课件id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets 课件名
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets 父文件夹id, 最外层为-1
        /// </summary>
        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets 父文件夹名称
        /// </summary>
        [JsonProperty(PropertyName = "parentName")]
        public string ParentName { get; set; }

        /// <summary>
        /// Gets or sets 子课件列表
        /// </summary>
        [JsonProperty(PropertyName = "sonList")]
        public IList<UserCoursewareVo> SonList { get; set; }

        /// <summary>
        /// Gets or sets 课件包的总大小
        /// </summary>
        [JsonProperty(PropertyName = "totalSize")]
        public long? TotalSize { get; set; }

        /// <summary>
        /// Gets or sets 课件类型 0-文件夹 1-页课件 2-序列课件
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public int? Type { get; set; }

        /// <summary>
        /// Gets or sets 更新时间
        /// </summary>
        [JsonProperty(PropertyName = "updateTime")]
        public System.DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Gets or sets 云端版本
        /// </summary>
        [JsonProperty(PropertyName = "version")]
        public int? Version { get; set; }
    }
}
