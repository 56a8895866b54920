using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享网盘文件
    /// </summary>
    public class ShareUserResourceReq
    {
        /// <summary>
        /// Initializes a new instance of the ShareUserResourceReq class.
        /// </summary>
        public ShareUserResourceReq() { }

        /// <summary>
        /// Initializes a new instance of the ShareUserResourceReq class.
        /// </summary>
        public ShareUserResourceReq(string resourceId, int? effectiveDays = default(int?), string password = default(string))
        {
            // EffectiveDays and Password are optional; ResourceId is the only field Validate
            // checks.
            EffectiveDays = effectiveDays;
            Password = password;
            ResourceId = resourceId;
        }

        /// <summary>
        /// 有效期（天）
        /// </summary>
        [JsonProperty(PropertyName = "effectiveDays")]
        public int? EffectiveDays { get; set; }

        /// <summary>
        /// 访问密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// 资源Id
        /// </summary>
        [JsonProperty(PropertyName = "resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only a null ResourceId throws; an empty id and any days value, including zero or
            // negative, pass.
            if (ResourceId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "ResourceId");
            }
        }
    }
}
