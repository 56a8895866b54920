namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class LoginByWechatReq
    {
        /// <summary>
        /// Initializes a new instance of the LoginByWechatReq class.
        /// </summary>
        public LoginByWechatReq()
        {
            // The parameterless form leaves Code and State null, so Validate throws until both are
            // set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the LoginByWechatReq class.
        /// </summary>
        public LoginByWechatReq(string code, string state)
        {
            // The shape matches LoginByDingTalkReq; only the endpoint it is sent to differs.
            Code = code;
            State = state;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="Microsoft.Rest.ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Code is checked before State, so when both are null the error names Code.
            if (Code == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Code");
            }
            if (State == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "State");
            }
        }
    }
}
