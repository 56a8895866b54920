using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享课件
    /// </summary>
    public class ShareCoursewareReq
    {
        /// <summary>
        /// Initializes a new instance of the ShareCoursewareReq class.
        /// </summary>
        public ShareCoursewareReq() { }

        /// <summary>
        /// Initializes a new instance of the ShareCoursewareReq class.
        /// </summary>
        public ShareCoursewareReq(string id, string account = default(string), int? effectiveDays = default(int?))
        {
            // Account and EffectiveDays may be null; only Id is required, as Validate shows.
            Account = account;
            EffectiveDays = effectiveDays;
            Id = id;
        }

        /// <summary>
        /// 学生登录账号,不为空时把课件推送到学生的资源列表
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        /// <summary>
        /// 有效期（天）
        /// </summary>
        [JsonProperty(PropertyName = "effectiveDays")]
        public int? EffectiveDays { get; set; }

        /// <summary>
        /// 课件Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Validate checks Id alone; an empty Id or a negative or zero EffectiveDays is not
            // rejected here.
            if (Id == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Id");
            }
        }
    }
}
