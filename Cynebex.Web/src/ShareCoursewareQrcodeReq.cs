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
    public class ShareCoursewareQrcodeReq
    {
        /// <summary>
        /// Initializes a new instance of the ShareCoursewareQrcodeReq class.
        /// </summary>
        public ShareCoursewareQrcodeReq() { }

        /// <summary>
        /// Initializes a new instance of the ShareCoursewareQrcodeReq class.
        /// </summary>
        public ShareCoursewareQrcodeReq(string id)
        {
            // Id is the only argument and has no default, yet the parameterless constructor leaves
            // it null, so call Validate before sending.
            Id = id;
        }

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
            // Only a null Id fails; an empty string passes this check.
            if (Id == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Id");
            }
        }
    }
}
