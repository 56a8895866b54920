namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class WechatRegisterReq
    {
        /// <summary>
        /// Initializes a new instance of the WechatRegisterReq class.
        /// </summary>
        public WechatRegisterReq()
        {
            // CustomInit is a partial method and compiles away when no other part of the class
            // implements it.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WechatRegisterReq class.
        /// </summary>
        public WechatRegisterReq(string nick, string openId, string phone, string phoneToken, string password = default(string))
        {
            // Password is optional here and is not checked by Validate, so registering without one
            // is allowed by this model.
            Nick = nick;
            OpenId = openId;
            Password = password;
            Phone = phone;
            PhoneToken = phoneToken;
            // CustomInit runs last, so defaults it sets override the constructor arguments.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 昵称
        /// </summary>
        [JsonProperty(PropertyName = "nick")]
        public string Nick { get; set; }

        /// <summary>
        /// Gets or sets 微信openId
        /// </summary>
        [JsonProperty(PropertyName = "openId")]
        public string OpenId { get; set; }

        /// <summary>
        /// Gets or sets 登录密码
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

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
            // Only null is rejected; an empty string passes. The first null field in the order
            // Nick, OpenId, Phone, PhoneToken is the one reported, and PhoneToken is expected to
            // come from a prior SMS code check.
            if (Nick == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Nick");
            }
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
