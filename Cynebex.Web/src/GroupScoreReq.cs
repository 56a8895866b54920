namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class GroupScoreReq
    {
        /// <summary>
        /// Initializes a new instance of the GroupScoreReq class.
        /// </summary>
        public GroupScoreReq()
        {
            // Builds an empty request; no property is required because this class has no Validate
            // method.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GroupScoreReq class.
        /// </summary>
        public GroupScoreReq(string groupName = default(string), double? score = default(double?), int? tag = default(int?))
        {
            // The fields match GroupScoreVo, so one can be copied into the other field by field.
            GroupName = groupName;
            Score = score;
            Tag = tag;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "groupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// Score is a nullable double, so a fractional score such as 2.5 is kept, and null means no
        /// score was sent.
        /// </summary>
        [JsonProperty(PropertyName = "score")]
        public double? Score { get; set; }

        [JsonProperty(PropertyName = "tag")]
        public int? Tag { get; set; }

    }
}
