namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// 验证短信验证码响应体
    /// </summary>
    public partial class VerifySmsCodeRsp
    {
        /// <summary>
        /// Initializes a new instance of the VerifySmsCodeRsp class.
        /// </summary>
        public VerifySmsCodeRsp()
        {
            // PhoneToken starts null; a null token after a check means no token was issued.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the VerifySmsCodeRsp class.
        /// </summary>
        public VerifySmsCodeRsp(string phoneToken = default(string))
        {
            // This token is what the bind and register requests require in their PhoneToken field.
            PhoneToken = phoneToken;
            // CustomInit runs last and may override the token.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 短信验证码token
        /// </summary>
        [JsonProperty(PropertyName = "phoneToken")]
        public string PhoneToken { get; set; }

    }
}
