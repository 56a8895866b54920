using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 截屏上传参数
    /// </summary>
    public class UploadProjectionImageReq
    {
        /// <summary>
        /// Initializes a new instance of the UploadProjectionImageReq class.
        /// </summary>
        public UploadProjectionImageReq() { }

        /// <summary>
        /// Initializes a new instance of the UploadProjectionImageReq class.
        /// </summary>
        public UploadProjectionImageReq(IList<string> images, string uid)
        {
            Images = images;
            Uid = uid;
        }

        /// <summary>
        /// 图片
        /// </summary>
        [JsonProperty(PropertyName = "images")]
        public IList<string> Images { get; set; }

        /// <summary>
        /// 用户id
        /// </summary>
        [JsonProperty(PropertyName = "uid")]
        public string Uid { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // A null Images list throws, but an empty list or one holding null entries passes.
            if (Images == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Images");
            }
            // Uid is checked after Images, so when both are null the exception names Images.
            if (Uid == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Uid");
            }
        }
    }
}
