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
    /// 用户课件文件
    /// </summary>
    public class UserCoursewareFileReq
    {
        /// <summary>
        /// Initializes a new instance of the UserCoursewareFileReq class.
        /// </summary>
        public UserCoursewareFileReq() { }

        /// <summary>
        /// Initializes a new instance of the UserCoursewareFileReq class.
        /// </summary>
        public UserCoursewareFileReq(long fileSize, string path, int version, string fileMd5Value = default(string), string name = default(string), string relativePath = default(string))
        {
            // FileSize and Version are non-nullable, so a missing value is sent as 0 rather than
            // omitted.
            FileMd5Value = fileMd5Value;
            // FileSize is in bytes per its comment; a long holds sizes above 2 GB, such as
            // 3221225472 for 3 GB.
            FileSize = fileSize;
            Name = name;
            Path = path;
            RelativePath = relativePath;
            // Only Path is checked; Name, RelativePath and FileMd5Value may be null.
            Version = version;
        }

        /// <summary>
        /// 文件MD5值
        /// </summary>
        [JsonProperty(PropertyName = "fileMd5Value")]
        public string FileMd5Value { get; set; }

        /// <summary>
        /// 文件大小(单位：字节)
        /// </summary>
        [JsonProperty(PropertyName = "fileSize")]
        public long FileSize { get; set; }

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
        public int Version { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only a null Path throws; an empty path, a zero size and a zero version all pass.
            if (Path == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Path");
            }
        }
    }
}
