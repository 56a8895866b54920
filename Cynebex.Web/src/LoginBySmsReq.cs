namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class LoginBySmsReq
    {
        /// <summary>
        /// Initializes a new instance of the LoginBySmsReq class.
        /// </summary>
        public LoginBySmsReq()
        {
            // The parameterless form leaves Phone and PhoneToken null, so Validate throws until
            // both are set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the LoginBySmsReq class.
        /// </summary>
        public LoginBySmsReq(string phone, string phoneToken)
        {
            // Arguments are stored without a format check on the phone number.
            Phone = phone;
            PhoneToken = phoneToken;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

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
            // Phone is checked first, so when both are null the exception names Phone.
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
