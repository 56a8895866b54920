namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// DingTalkBindReq
    /// </summary>
    public class DingTalkBindReq
    {
        /// <summary>
        /// Initializes a new instance of the DingTalkBindReq class.
        /// </summary>
        public DingTalkBindReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DingTalkBindReq class.
        /// </summary>
        public DingTalkBindReq(string openId, string phone, string phoneToken)
        {
            // All three values are required by Validate, but the constructor itself does not check
            // them.
            OpenId = openId;
            Phone = phone;
            PhoneToken = phoneToken;
        }

        [JsonProperty(PropertyName = "openId")]
        public string OpenId { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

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
            // Checks run in order open ID, phone, phone token, so only the first missing one is
            // reported.
            if (OpenId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "OpenId");
            }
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
