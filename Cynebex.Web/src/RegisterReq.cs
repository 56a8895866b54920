namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class RegisterReq
    {
        /// <summary>
        /// Initializes a new instance of the RegisterReq class.
        /// </summary>
        public RegisterReq()
        {
            // The parameterless form leaves Phone and PhoneToken null, so Validate throws until
            // both are set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the RegisterReq class.
        /// </summary>
        public RegisterReq(string phone, string phoneToken, string password = default(string))
        {
            // Password is optional here; Validate does not check it, so it may be null.
            Password = password;
            // Phone and PhoneToken are required by the signature, but null is still accepted until
            // Validate runs.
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
            // Phone is checked first, so when both are null the error names Phone.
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
