/*
 * Holds a registration request body with a nickname, an open id, a phone number with its token,
 * and an optional password, each mapped to a camelCase JSON key. Four of these values are required
 * constructor parameters, but the constructor does not check them. Validate does that check,
 * testing the four in turn and throwing a ValidationException for the first one that is null.
 */
namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// DingTalkRegisterReq
    /// </summary>
    public class DingTalkRegisterReq
    {
        /// <summary>
        /// Initializes a new instance of the DingTalkRegisterReq class.
        /// </summary>
        public DingTalkRegisterReq()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DingTalkRegisterReq class.
        /// </summary>
        public DingTalkRegisterReq(string nick, string openId, string phone, string phoneToken, string password = default(string))
        {
            Nick = nick;
            OpenId = openId;
            // Password is the only optional field: the constructor does not require it and
            // Validate does not test it.
            Password = password;
            Phone = phone;
            PhoneToken = phoneToken;
        }

        [JsonProperty(PropertyName = "nick")]
        public string Nick { get; set; }

        [JsonProperty(PropertyName = "openId")]
        public string OpenId { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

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
            // The checks run in the order Nick, OpenId, Phone, PhoneToken, so if Nick and Phone
            // are both null, the exception names only Nick.
            if (Nick == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Nick");
            }
            if (OpenId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "OpenId");
            }
            // Only null fails here; an empty phone string passes.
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
