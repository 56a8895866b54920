namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class LoginRsp
    {
        /// <summary>
        /// Initializes a new instance of the LoginRsp class.
        /// </summary>
        public LoginRsp()
        {
            // Builds an empty response; Token is null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the LoginRsp class.
        /// </summary>
        public LoginRsp(string token = default(string))
        {
            // Only the token is carried; a missing "token" in the JSON leaves it null.
            Token = token;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

    }
}
