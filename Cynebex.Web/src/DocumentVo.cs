/*
 * Holds one document record as it is read from or written to JSON with Json.NET. Each property is
 * nullable and mapped by its JsonProperty attribute to a camelCase key. Both constructors finish
 * by calling CustomInit, so any extra setup in another part of this partial class runs after the
 * fields are filled. A key missing from the JSON leaves its property null rather than zero or
 * empty.
 */
namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class DocumentVo
    {
        /// <summary>
        /// Initializes a new instance of the DocumentVo class.
        /// </summary>
        public DocumentVo()
        {
            // When Json.NET builds the object through this public parameterless constructor,
            // CustomInit runs before any property is set from the JSON, so values it assigns can
            // be overwritten by keys present in the input.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the DocumentVo class.
        /// </summary>
        public DocumentVo(IList<ChapterPathVo> chapterPath = default(IList<ChapterPathVo>), int? cityId = default(int?), string cityName = default(string), long? dateline = default(long?), int? downCount = default(int?), string fileType = default(string), string formatSize = default(string), string intro = default(string), long? itemId = default(long?), int? provinceId = default(int?), string provinceName = default(string), int? size = default(int?), int? stage = default(int?), int? subjectId = default(int?), string subjectName = default(string), string title = default(string), int? type = default(int?), string typeName = default(string), IList<CnjyTypeVo> types = default(IList<CnjyTypeVo>), long? updateAt = default(long?), int? version = default(int?), int? viewCount = default(int?), string year = default(string))
        {
            // Every parameter is optional and defaults to null, so a caller can pass only the
            // fields it knows, for example (title: "x", size: 10), and leave the rest null. List
            // arguments are stored by reference, so later changes to the caller's list show
            // through this object.
            ChapterPath = chapterPath;
            CityId = cityId;
            CityName = cityName;
            Dateline = dateline;
            DownCount = downCount;
            FileType = fileType;
            FormatSize = formatSize;
            Intro = intro;
            ItemId = itemId;
            ProvinceId = provinceId;
            ProvinceName = provinceName;
            Size = size;
            Stage = stage;
            SubjectId = subjectId;
            SubjectName = subjectName;
            Title = title;
            Type = type;
            TypeName = typeName;
            Types = types;
            UpdateAt = updateAt;
            Version = version;
            ViewCount = viewCount;
            Year = year;
            // CustomInit is called last so it can read or adjust the values just assigned. It does
            // nothing unless another part of this partial class implements it.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The JsonProperty name, not the C# property name, decides the JSON key. Renaming the
        /// property is safe, but changing this string changes what is read and written.
        /// </summary>
        [JsonProperty(PropertyName = "chapterPath")]
        public IList<ChapterPathVo> ChapterPath { get; set; }

        [JsonProperty(PropertyName = "cityId")]
        public int? CityId { get; set; }

        [JsonProperty(PropertyName = "cityName")]
        public string CityName { get; set; }

        [JsonProperty(PropertyName = "dateline")]
        public long? Dateline { get; set; }

        [JsonProperty(PropertyName = "downCount")]
        public int? DownCount { get; set; }

        [JsonProperty(PropertyName = "fileType")]
        public string FileType { get; set; }

        [JsonProperty(PropertyName = "formatSize")]
        public string FormatSize { get; set; }

        [JsonProperty(PropertyName = "intro")]
        public string Intro { get; set; }

        [JsonProperty(PropertyName = "itemId")]
        public long? ItemId { get; set; }

        [JsonProperty(PropertyName = "provinceId")]
        public int? ProvinceId { get; set; }

        [JsonProperty(PropertyName = "provinceName")]
        public string ProvinceName { get; set; }

        [JsonProperty(PropertyName = "size")]
        public int? Size { get; set; }

        [JsonProperty(PropertyName = "stage")]
        public int? Stage { get; set; }

        [JsonProperty(PropertyName = "subjectId")]
        public int? SubjectId { get; set; }

        [JsonProperty(PropertyName = "subjectName")]
        public string SubjectName { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "type")]
        public int? Type { get; set; }

        [JsonProperty(PropertyName = "typeName")]
        public string TypeName { get; set; }

        /// <summary>
        /// Holds a list of type entries alongside the single Type and TypeName values; a null list
        /// and an empty list stay distinct after a round trip.
        /// </summary>
        [JsonProperty(PropertyName = "types")]
        public IList<CnjyTypeVo> Types { get; set; }

        [JsonProperty(PropertyName = "updateAt")]
        public long? UpdateAt { get; set; }

        [JsonProperty(PropertyName = "version")]
        public int? Version { get; set; }

        [JsonProperty(PropertyName = "viewCount")]
        public int? ViewCount { get; set; }

        /// <summary>
        /// Year is kept as a string, so it is not parsed or range-checked here.
        /// </summary>
        [JsonProperty(PropertyName = "year")]
        public string Year { get; set; }

    }
}
