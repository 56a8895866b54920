namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class LoginReq
    {
        /// <summary>
        /// Initializes a new instance of the LoginReq class.
        /// </summary>
        public LoginReq()
        {
            // The parameterless form leaves both credentials null, so Validate throws until they
            // are set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the LoginReq class.
        /// </summary>
        public LoginReq(string account, string password)
        {
            // The password is stored as given, with no hashing or trimming in this class.
            Account = account;
            Password = password;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "account")]
        public string Account { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="Microsoft.Rest.ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Account is checked first, so when both are null the error names Account.
            if (Account == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Account");
            }
            if (Password == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Password");
            }
        }
    }
}
