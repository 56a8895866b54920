using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 更新用户空间文件
    /// </summary>
    public class UpdateUserFileInfoReq
    {
        /// <summary>
        /// Initializes a new instance of the UpdateUserFileInfoReq class.
        /// </summary>
        public UpdateUserFileInfoReq() { }

        /// <summary>
        /// Initializes a new instance of the UpdateUserFileInfoReq class.
        /// </summary>
        public UpdateUserFileInfoReq(string fileId, string fileName = default(string), string parentId = default(string))
        {
            // Only FileId is required; FileName and ParentId may be null.
            FileId = fileId;
            FileName = fileName;
            ParentId = parentId;
        }

        /// <summary>
        /// 文件ID
        /// </summary>
        [JsonProperty(PropertyName = "fileId")]
        public string FileId { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// 父文件夹ID
        /// </summary>
        [JsonProperty(PropertyName = "parentId")]
        public string ParentId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only a null FileId throws; empty strings pass.
            if (FileId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FileId");
            }
        }
    }
}
