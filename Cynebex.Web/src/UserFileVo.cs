namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// 用户文件
    /// </summary>
    public partial class UserFileVo
    {
        /// <summary>
        /// Initializes a new instance of the UserFileVo class.
        /// </summary>
        public UserFileVo()
        {
            // SonList stays null unless assigned, so walking the folder tree needs a null check at
            // each level.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserFileVo class.
        /// </summary>
        public UserFileVo(System.DateTime? createTime = default(System.DateTime?), string fileId = default(string), string fileName = default(string), string filePath = default(string), long? fileSize = default(long?), int? fileType = default(int?), string parentId = default(string), string parentName = default(string), IList<UserFileVo> sonList = default(IList<UserFileVo>), string thumbnailUrl = default(string), System.DateTime? updateTime = default(System.DateTime?))
        {
            // FileType 0 marks a folder, whose children appear in SonList; other types from 1 to
            // 11 are leaf files.
            CreateTime = createTime;
            FileId = fileId;
            FileName = fileName;
            // FilePath holds a hash used to build the download link, not a local file path.
            FilePath = filePath;
            // FileSize is in bytes; for example 1048576 is 1 MB.
            FileSize = fileSize;
            FileType = fileType;
            // ParentId of -1 marks the top level, whose ParentName is the root folder name.
            ParentId = parentId;
            ParentName = parentName;
            SonList = sonList;
            ThumbnailUrl = thumbnailUrl;
            UpdateTime = updateTime;
            // CustomInit runs last and may replace any value set above.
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
        /// Gets or sets 文件id
        /// </summary>
        [JsonProperty(PropertyName = "fileId")]
        public string FileId { get; set; }

        /// <summary>
        /// Gets or sets 文件名
        /// </summary>
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets 文件hash值用于计算链接
        /// </summary>
        [JsonProperty(PropertyName = "filePath")]
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets 文件大小, 字节为单位
        /// </summary>
        [JsonProperty(PropertyName = "fileSize")]
        public long? FileSize { get; set; }

        /// <summary>
        /// Gets or sets 文件类型: 0:文件夹  1:课件 2:视频 3:音频 4:word 5:excel 6:ppt 7:pdf 8:txt 9:其他文件 10:图片文件 11:红线图
        /// </summary>
        [JsonProperty(PropertyName = "fileType")]
        public int? FileType { get; set; }

        /// <summary>
        /// Gets or sets 父文件夹id, 最外层为-1
        /// </summary>
        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets 父文件夹名称, 最外层为我的文件
        /// </summary>
        [JsonProperty(PropertyName = "parentName")]
        public string ParentName { get; set; }

        /// <summary>
        /// Gets or sets 子文件列表
        /// </summary>
        [JsonProperty(PropertyName = "sonList")]
        public IList<UserFileVo> SonList { get; set; }

        /// <summary>
        /// Gets or sets 缩略图地址
        /// </summary>
        [JsonProperty(PropertyName = "thumbnailUrl")]
        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// Gets or sets 更新时间
        /// </summary>
        [JsonProperty(PropertyName = "updateTime")]
        public System.DateTime? UpdateTime { get; set; }
    }
}
