namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// 文件分享详情
    /// </summary>
    public partial class UserFileShareVo
    {
        /// <summary>
        /// Initializes a new instance of the UserFileShareVo class.
        /// </summary>
        public UserFileShareVo()
        {
            // Every field is optional and starts null; a share with no ExpireTime has no expiry
            // value set in this model.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserFileShareVo class.
        /// </summary>
        public UserFileShareVo(System.DateTime? createTime = default(System.DateTime?), System.DateTime? expireTime = default(System.DateTime?), string fileName = default(string), int? fileType = default(int?), int? origin = default(int?), string password = default(string), int? received = default(int?), string receiverUser = default(string), string resourceFileId = default(string), string shareId = default(string), string shareUrl = default(string))
        {
            // Origin distinguishes group receipt (0) from personal receipt (1), and ReceiverUser
            // holds either a nickname or a group name to match.
            CreateTime = createTime;
            ExpireTime = expireTime;
            FileName = fileName;
            FileType = fileType;
            Origin = origin;
            // Password is carried as plain text in this shape and serialised with the rest of the
            // object.
            Password = password;
            Received = received;
            ReceiverUser = receiverUser;
            ResourceFileId = resourceFileId;
            ShareId = shareId;
            ShareUrl = shareUrl;
            // CustomInit runs after all fields are set and may override them.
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
        /// Gets or sets 过期时间
        /// </summary>
        [JsonProperty(PropertyName = "expireTime")]
        public System.DateTime? ExpireTime { get; set; }

        /// <summary>
        /// Gets or sets 分享文件名
        /// </summary>
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets 文件类型
        /// </summary>
        [JsonProperty(PropertyName = "fileType")]
        public int? FileType { get; set; }

        /// <summary>
        /// Gets or sets 分享标，0是群接收，1是个人接收
        /// </summary>
        [JsonProperty(PropertyName = "origin")]
        public int? Origin { get; set; }

        /// <summary>
        /// Gets or sets 分享密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets 接收标
        /// </summary>
        [JsonProperty(PropertyName = "received")]
        public int? Received { get; set; }

        /// <summary>
        /// Gets or sets 接收者昵称或所属群聊名
        /// </summary>
        [JsonProperty(PropertyName = "receiverUser")]
        public string ReceiverUser { get; set; }

        /// <summary>
        /// Gets or sets 分享资源文件id
        /// </summary>
        [JsonProperty(PropertyName = "resourceFileId")]
        public string ResourceFileId { get; set; }

        /// <summary>
        /// Gets or sets 分享文件分享id
        /// </summary>
        [JsonProperty(PropertyName = "shareId")]
        public string ShareId { get; set; }

        /// <summary>
        /// Gets or sets 分享链接
        /// </summary>
        [JsonProperty(PropertyName = "shareUrl")]
        public string ShareUrl { get; set; }

    }
}
