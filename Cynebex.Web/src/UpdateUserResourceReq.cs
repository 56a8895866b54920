using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 更新网盘文件信息
    /// </summary>
    public class UpdateUserResourceReq
    {
        /// <summary>
        /// Initializes a new instance of the UpdateUserResourceReq class.
        /// </summary>
        public UpdateUserResourceReq() { }

        /// <summary>
        /// Initializes a new instance of the UpdateUserResourceReq class.
        /// </summary>
        public UpdateUserResourceReq(string resourceId, string resourceName = default(string))
        {
            // Only ResourceId is required; ResourceName may be null.
            ResourceId = resourceId;
            ResourceName = resourceName;
        }

        /// <summary>
        /// 文件资源Id
        /// </summary>
        [JsonProperty(PropertyName = "resourceId")]
        public string ResourceId { get; set; }

        /// <summary>
        /// 资源名称
        /// </summary>
        [JsonProperty(PropertyName = "resourceName")]
        public string ResourceName { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only a null ResourceId throws; an empty id passes.
            if (ResourceId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "ResourceId");
            }
        }
    }
}
