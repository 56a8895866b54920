namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public  partial class GroupScoreVo
    {
        /// <summary>
        /// Initializes a new instance of the GroupScoreVo class.
        /// </summary>
        public GroupScoreVo()
        {
            // Builds an empty score entry; all three fields stay null until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GroupScoreVo class.
        /// </summary>
        public GroupScoreVo(string groupName = default(string), double? score = default(double?), int? tag = default(int?))
        {
            // The fields match GroupScoreReq, one entry per group in a GroupScoreRecordVo.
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
        /// A null Score means the field was missing, which is not the same as a score of zero.
        /// </summary>
        [JsonProperty(PropertyName = "score")]
        public double? Score { get; set; }

        [JsonProperty(PropertyName = "tag")]
        public int? Tag { get; set; }

    }
}
