using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;

namespace Cynebex.Web.Models
{
    /// <summary>
    /// 修改手机号
    /// </summary>
    public class UpdateUserPhoneReq
    {
        /// <summary>
        /// Initializes a new instance of the UpdateUserPhoneReq class.
        /// </summary>
        public UpdateUserPhoneReq() { }

        /// <summary>
        /// Initializes a new instance of the UpdateUserPhoneReq class.
        /// </summary>
        public UpdateUserPhoneReq(string phone, string phoneToken)
        {
            // Both the phone number and its token are required, and Validate rejects either one
            // left null.
            Phone = phone;
            PhoneToken = phoneToken;
        }

        /// <summary>
        /// 手机号
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// 验证码Token
        /// </summary>
        [JsonProperty(PropertyName = "phoneToken")]
        public string PhoneToken { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Phone is checked before PhoneToken, so when both are null the exception names Phone.
            if (Phone == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Phone");
            }
            if (PhoneToken == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "PhoneToken");
            }
        }
    }
}
