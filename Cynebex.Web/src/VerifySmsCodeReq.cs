namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// 验证短信验证码请求
    /// </summary>
    public partial class VerifySmsCodeReq
    {
        /// <summary>
        /// Initializes a new instance of the VerifySmsCodeReq class.
        /// </summary>
        public VerifySmsCodeReq()
        {
            // This request has no Validate method, so every field may be null when it is sent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the VerifySmsCodeReq class.
        /// </summary>
        public VerifySmsCodeReq(string code = default(string), int? codeType = default(int?), string phone = default(string))
        {
            // All parameters are optional; a null CodeType is serialised as null rather than a
            // default type, so the receiving side decides how to treat it.
            Code = code;
            CodeType = codeType;
            Phone = phone;
            // CustomInit runs after assignment and may override these values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 验证码
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets 验证码类型：0-找回密码 1-绑定手机号 2-登录 3-注册
        /// </summary>
        [JsonProperty(PropertyName = "codeType")]
        public int? CodeType { get; set; }

        /// <summary>
        /// Gets or sets 手机号
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

    }
}
