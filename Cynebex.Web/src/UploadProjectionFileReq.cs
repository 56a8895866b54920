using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 上传投影文件请求体
    /// </summary>
    public class UploadProjectionFileReq
    {
        /// <summary>
        /// Initializes a new instance of the UploadProjectionFileReq class.
        /// </summary>
        public UploadProjectionFileReq() { }

        /// <summary>
        /// Initializes a new instance of the UploadProjectionFileReq class.
        /// </summary>
        public UploadProjectionFileReq(string name, string uid, string url)
        {
            // All three arguments are required, and Validate rejects any one left null.
            Name = name;
            Uid = uid;
            Url = url;
        }

        /// <summary>
        /// 文件名
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 用户id
        /// </summary>
        [JsonProperty(PropertyName = "uid")]
        public string Uid { get; set; }

        /// <summary>
        /// 文件存储url
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Checks run Name, Uid, Url in order, and the first null one is the one reported.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            if (Uid == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Uid");
            }
            if (Url == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Url");
            }
        }
    }
}
