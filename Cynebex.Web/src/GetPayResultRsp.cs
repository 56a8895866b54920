namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetPayResultRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetPayResultRsp class.
        /// </summary>
        public GetPayResultRsp()
        {
            // TradeState stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetPayResultRsp class.
        /// </summary>
        public GetPayResultRsp(int? tradeState = default(int?))
        {
            TradeState = tradeState;
            // CustomInit runs after the assignment, so it sees the value passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// TradeState is a raw int with no mapping here; null means the field was absent, which is
        /// distinct from any numeric state.
        /// </summary>
        [JsonProperty(PropertyName = "tradeState")]
        public int? TradeState { get; set; }

    }
}
