namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class MemberPreCreateReq
    {
        /// <summary>
        /// Initializes a new instance of the MemberPreCreateReq class.
        /// </summary>
        public MemberPreCreateReq()
        {
            // BillingType and PaymentType are plain ints, so an empty instance sends them as 0
            // unless they are set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the MemberPreCreateReq class.
        /// </summary>
        public MemberPreCreateReq(int billingType, int paymentType, int? memberType = default(int?))
        {
            // The two required values come first in the signature; MemberType is optional and may
            // stay null.
            BillingType = billingType;
            MemberType = memberType;
            PaymentType = paymentType;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Non-nullable, so a missing JSON field reads as 0 rather than null.
        /// </summary>
        [JsonProperty(PropertyName = "billingType")]
        public int BillingType { get; set; }

        [JsonProperty(PropertyName = "memberType")]
        public int? MemberType { get; set; }

        [JsonProperty(PropertyName = "paymentType")]
        public int PaymentType { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="Microsoft.Rest.ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
        }
    }
}
