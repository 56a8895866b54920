using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 分享文件到指定用户账号
    /// </summary>
    public class ShareUserFileOneToOneReq
    {
        /// <summary>
        /// Initializes a new instance of the ShareUserFileOneToOneReq class.
        /// </summary>
        public ShareUserFileOneToOneReq() { }

        /// <summary>
        /// Initializes a new instance of the ShareUserFileOneToOneReq class.
        /// </summary>
        public ShareUserFileOneToOneReq(string fileId, string account = default(string))
        {
            // Account is optional here; only FileId is checked in Validate.
            Account = account;
            FileId = fileId;
        }

        /// <summary>
        /// 登录账号
        /// </summary>
        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        /// <summary>
        /// 文件Id
        /// </summary>
        [JsonProperty(PropertyName = "fileId")]
        public string FileId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // A null FileId throws; an empty string and a null Account both pass.
            if (FileId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FileId");
            }
        }
    }
}
