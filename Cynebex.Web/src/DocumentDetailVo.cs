/*
 * Carries the full detail of one document as 25 optional values, two of them nested lists: the
 * chapter path as id-and-name pairs, and a list of type entries. Each value maps to a camelCase
 * JSON key. The constructor copies every argument in the same order as the properties. Callers who
 * pass positional arguments depend on that parameter order, so inserting a parameter in the middle
 * would shift their arguments. No validation exists, so every field may be null.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// DocumentDetailVo
    /// </summary>
    public class DocumentDetailVo
    {
        /// <summary>
        /// Initializes a new instance of the DocumentDetailVo class.
        /// </summary>
        public DocumentDetailVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DocumentDetailVo class.
        /// </summary>
        public DocumentDetailVo(IList<ChapterPathVo> chapterPath = default(IList<ChapterPathVo>), int? cityId = default(int?), string cityName = default(string), long? dateline = default(long?), string downCount = default(string), string downloadUrl = default(string), long? fileSize = default(long?), string fileType = default(string), string flagName = default(string), string formatSize = default(string), string intro = default(string), long? itemId = default(long?), int? provinceId = default(int?), string provinceName = default(string), int? stage = default(int?), int? subjectId = default(int?), string subjectName = default(string), string title = default(string), int? type = default(int?), string typeName = default(string), IList<CnjyTypeVo> types = default(IList<CnjyTypeVo>), long? updatedAt = default(long?), int? version = default(int?), string viewCount = default(string), string year = default(string))
        {
            ChapterPath = chapterPath;
            CityId = cityId;
            CityName = cityName;
            Dateline = dateline;
            DownCount = downCount;
            DownloadUrl = downloadUrl;
            FileSize = fileSize;
            FileType = fileType;
            FlagName = flagName;
            FormatSize = formatSize;
            Intro = intro;
            ItemId = itemId;
            ProvinceId = provinceId;
            ProvinceName = provinceName;
            Stage = stage;
            SubjectId = subjectId;
            SubjectName = subjectName;
            Title = title;
            Type = type;
            TypeName = typeName;
            Types = types;
            UpdatedAt = updatedAt;
            Version = version;
            ViewCount = viewCount;
            Year = year;
        }

        /// <summary>
        /// Element order is preserved as received, since the JSON array is read into an ordered
        /// IList.
        /// </summary>
        [JsonProperty(PropertyName = "chapterPath")]
        public IList<ChapterPathVo> ChapterPath { get; set; }

        [JsonProperty(PropertyName = "cityId")]
        public int? CityId { get; set; }

        [JsonProperty(PropertyName = "cityName")]
        public string CityName { get; set; }

        /// <summary>
        /// Dateline and UpdatedAt are kept as raw long? values; no unit or time conversion is
        /// applied here.
        /// </summary>
        [JsonProperty(PropertyName = "dateline")]
        public long? Dateline { get; set; }

        /// <summary>
        /// DownCount and ViewCount are strings, not numbers, so comparing them needs parsing first;
        /// compared as text, "12" sorts after "100".
        /// </summary>
        [JsonProperty(PropertyName = "downCount")]
        public string DownCount { get; set; }

        [JsonProperty(PropertyName = "downloadUrl")]
        public string DownloadUrl { get; set; }

        /// <summary>
        /// FileSize is numeric while FormatSize is a separate string; nothing here derives one from
        /// the other, so the two can disagree if they are set independently.
        /// </summary>
        [JsonProperty(PropertyName = "fileSize")]
        public long? FileSize { get; set; }

        [JsonProperty(PropertyName = "fileType")]
        public string FileType { get; set; }

        [JsonProperty(PropertyName = "flagName")]
        public string FlagName { get; set; }

        [JsonProperty(PropertyName = "formatSize")]
        public string FormatSize { get; set; }

        [JsonProperty(PropertyName = "intro")]
        public string Intro { get; set; }

        /// <summary>
        /// ItemId is long? while the other ids are int?, so it can hold values past int.MaxValue
        /// (2147483647).
        /// </summary>
        [JsonProperty(PropertyName = "itemId")]
        public long? ItemId { get; set; }

        [JsonProperty(PropertyName = "provinceId")]
        public int? ProvinceId { get; set; }

        [JsonProperty(PropertyName = "provinceName")]
        public string ProvinceName { get; set; }

        [JsonProperty(PropertyName = "stage")]
        public int? Stage { get; set; }

        [JsonProperty(PropertyName = "subjectId")]
        public int? SubjectId { get; set; }

        [JsonProperty(PropertyName = "subjectName")]
        public string SubjectName { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Type and TypeName are a single id with its name, separate from the Types list; nothing
        /// here keeps them consistent with each other.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public int? Type { get; set; }

        [JsonProperty(PropertyName = "typeName")]
        public string TypeName { get; set; }

        [JsonProperty(PropertyName = "types")]
        public IList<CnjyTypeVo> Types { get; set; }

        [JsonProperty(PropertyName = "updatedAt")]
        public long? UpdatedAt { get; set; }

        [JsonProperty(PropertyName = "version")]
        public int? Version { get; set; }

        [JsonProperty(PropertyName = "viewCount")]
        public string ViewCount { get; set; }

        /// <summary>
        /// Year is a string, unlike the numeric ids, so its value is stored as text without any
        /// parsing.
        /// </summary>
        [JsonProperty(PropertyName = "year")]
        public string Year { get; set; }

    }
}
