using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享用户白板（云盘）
    /// </summary>
    public class ShareUserFileReq
    {
        /// <summary>
        /// Initializes a new instance of the ShareUserFileReq class.
        /// </summary>
        public ShareUserFileReq() { }

        /// <summary>
        /// Initializes a new instance of the ShareUserFileReq class.
        /// </summary>
        public ShareUserFileReq(string fileId, int? effectiveDays = default(int?), string password = default(string))
        {
            // EffectiveDays and Password are optional; FileId is the only field Validate requires.
            EffectiveDays = effectiveDays;
            FileId = fileId;
            Password = password;
        }

        /// <summary>
        /// 有效期（天）
        /// </summary>
        [JsonProperty(PropertyName = "effectiveDays")]
        public int? EffectiveDays { get; set; }

        /// <summary>
        /// 文件Id
        /// </summary>
        [JsonProperty(PropertyName = "fileId")]
        public string FileId { get; set; }

        /// <summary>
        /// 访问密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only a null FileId fails; the days value and password are sent unchecked.
            if (FileId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FileId");
            }
        }
    }
}
