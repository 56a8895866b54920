using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 资源文件
    /// </summary>
    public class UserCoursewareFileVo
    {
        /// <summary>
        /// Initializes a new instance of the UserCoursewareFileVo class.
        /// </summary>
        public UserCoursewareFileVo() { }

        /// <summary>
        /// Initializes a new instance of the UserCoursewareFileVo class.
        /// </summary>
        public UserCoursewareFileVo(string accessUrl = default(string), string fileMd5Value = default(string), long? fileSize = default(long?), string id = default(string), string name = default(string), string path = default(string), string relativePath = default(string), int? version = default(int?))
        {
            // Unlike UserCoursewareFileReq, every field here is nullable, so values absent from
            // the reply come back as null rather than 0.
            AccessUrl = accessUrl;
            FileMd5Value = fileMd5Value;
            // FileSize is a long? in bytes; null means the reply left it out, not an empty file.
            FileSize = fileSize;
            Id = id;
            Name = name;
            Path = path;
            RelativePath = relativePath;
            Version = version;
        }

        /// <summary>
        /// 文件访问URL
        /// </summary>
        [JsonProperty(PropertyName = "accessUrl")]
        public string AccessUrl { get; set; }

        /// <summary>
        /// 文件MD5值
        /// </summary>
        [JsonProperty(PropertyName = "fileMd5Value")]
        public string FileMd5Value { get; set; }

        /// <summary>
        /// 文件大小(单位：字节)
        /// </summary>
        [JsonProperty(PropertyName = "fileSize")]
        public long? FileSize { get; set; }

        /// <summary>
        /// Id is taken from the "id" key and is null when the reply omits it.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        [JsonProperty(PropertyName = "path")]
        public string Path { get; set; }

        /// <summary>
        /// 相对路径，示例：1.png、u/1.txt、u/c/z/test.exe
        /// </summary>
        [JsonProperty(PropertyName = "relativePath")]
        public string RelativePath { get; set; }

        /// <summary>
        /// 文件版本号
        /// </summary>
        [JsonProperty(PropertyName = "version")]
        public int? Version { get; set; }

    }
}
