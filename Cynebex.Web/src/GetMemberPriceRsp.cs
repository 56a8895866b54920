namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetMemberPriceRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetMemberPriceRsp class.
        /// </summary>
        public GetMemberPriceRsp()
        {
            // Price stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetMemberPriceRsp class.
        /// </summary>
        public GetMemberPriceRsp(string price = default(string))
        {
            Price = price;
            // CustomInit runs after the assignment, so it can adjust the value.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Price is a string, not a number; any parsing and rounding happens outside this class.
        /// </summary>
        [JsonProperty(PropertyName = "price")]
        public string Price { get; set; }

    }
}
