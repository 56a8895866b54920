namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class WechatBindReq
    {
        /// <summary>
        /// Initializes a new instance of the WechatBindReq class.
        /// </summary>
        public WechatBindReq()
        {
            // CustomInit is a partial method; if no other part of the class implements it, the
            // call is removed at compile time.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WechatBindReq class.
        /// </summary>
        public WechatBindReq(string openId, string phone, string phoneToken)
        {
            // No checks happen here; null arguments are accepted and only caught when Validate is
            // called.
            OpenId = openId;
            Phone = phone;
            PhoneToken = phoneToken;
            // CustomInit runs after the fields are assigned, so any defaults it sets can override
            // the passed values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 微信openId
        /// </summary>
        [JsonProperty(PropertyName = "openId")]
        public string OpenId { get; set; }

        /// <summary>
        /// Gets or sets 手机号
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets 通过短信验证接口获取到的phoneToken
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
            // Fields are checked in order and the first null one throws, so only one missing field
            // is reported per call. An empty string passes.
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
