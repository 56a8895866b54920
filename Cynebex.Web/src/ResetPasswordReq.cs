namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class ResetPasswordReq
    {
        /// <summary>
        /// Initializes a new instance of the ResetPasswordReq class.
        /// </summary>
        public ResetPasswordReq()
        {
            // The parameterless form leaves PhoneToken null, so Validate throws until it is set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ResetPasswordReq class.
        /// </summary>
        public ResetPasswordReq(string phoneToken, string password = default(string), string phone = default(string))
        {
            // Only PhoneToken is required; Password and Phone are optional and may be null.
            Password = password;
            Phone = phone;
            PhoneToken = phoneToken;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "phoneToken")]
        public string PhoneToken { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="Microsoft.Rest.ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only null is rejected; an empty token passes.
            if (PhoneToken == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "PhoneToken");
            }
        }
    }
}
