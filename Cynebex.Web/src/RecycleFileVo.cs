/*
 * Describes one file in a recycle listing, with its times, size, type codes, identifiers and
 * links, mapped to camelCase JSON keys; both constructors set the fields and then call CustomInit.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class RecycleFileVo
    {
        /// <summary>
        /// Initializes a new instance of the RecycleFileVo class.
        /// </summary>
        public RecycleFileVo()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the RecycleFileVo class.
        /// </summary>
        public RecycleFileVo(System.DateTime? createTime = default(System.DateTime?), System.DateTime? expireTime = default(System.DateTime?), string fileName = default(string), long? fileSize = default(long?), int? fileType = default(int?), int? origin = default(int?), string recycleId = default(string), string resourceFileId = default(string), string thumbnailUrl = default(string), string url = default(string))
        {
            // CreateTime and ExpireTime are DateTime?, so Json.NET parses date strings into
            // values, whereas GroupScoreRecordVo keeps its createTime as a string.
            CreateTime = createTime;
            ExpireTime = expireTime;
            FileName = fileName;
            FileSize = fileSize;
            FileType = fileType;
            Origin = origin;
            RecycleId = recycleId;
            ResourceFileId = resourceFileId;
            ThumbnailUrl = thumbnailUrl;
            Url = url;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "createTime")]
        public System.DateTime? CreateTime { get; set; }

        /// <summary>
        /// Nothing here enforces that ExpireTime falls after CreateTime, and either one may be
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "expireTime")]
        public System.DateTime? ExpireTime { get; set; }

        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// A long, so values past int's maximum of 2,147,483,647 are held without overflow.
        /// </summary>
        [JsonProperty(PropertyName = "fileSize")]
        public long? FileSize { get; set; }

        [JsonProperty(PropertyName = "fileType")]
        public int? FileType { get; set; }

        [JsonProperty(PropertyName = "origin")]
        public int? Origin { get; set; }

        /// <summary>
        /// A restore request built from this entry needs RecycleId set, because
        /// RecoveryUserRecycleFileReq.Validate throws a ValidationException when its RecycleId is
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "recycleId")]
        public string RecycleId { get; set; }

        [JsonProperty(PropertyName = "resourceFileId")]
        public string ResourceFileId { get; set; }

        /// <summary>
        /// ThumbnailUrl and Url are plain strings; nothing here checks that they form valid
        /// addresses.
        /// </summary>
        [JsonProperty(PropertyName = "thumbnailUrl")]
        public string ThumbnailUrl { get; set; }

        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }

    }
}
