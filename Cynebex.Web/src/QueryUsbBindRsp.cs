namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class QueryUsbBindRsp
    {
        /// <summary>
        /// Initializes a new instance of the QueryUsbBindRsp class.
        /// </summary>
        public QueryUsbBindRsp()
        {
            // Builds an empty instance; IsBind is null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the QueryUsbBindRsp class.
        /// </summary>
        public QueryUsbBindRsp(bool? isBind = default(bool?))
        {
            // IsBind is nullable, so it has three states: true, false, and null when the field is
            // missing.
            IsBind = isBind;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "isBind")]
        public bool? IsBind { get; set; }
    }
}
