namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetGroupScoreRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetGroupScoreRsp class.
        /// </summary>
        public GetGroupScoreRsp()
        {
            // GroupScoreRecordList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetGroupScoreRsp class.
        /// </summary>
        public GetGroupScoreRsp(IList<GroupScoreRecordVo> groupScoreRecordList = default(IList<GroupScoreRecordVo>))
        {
            GroupScoreRecordList = groupScoreRecordList;
            // CustomInit runs after the assignment, so it can supply a default list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The records are kept in the order the service sends them; nothing here sorts or totals
        /// them.
        /// </summary>
        [JsonProperty(PropertyName = "groupScoreRecordList")]
        public IList<GroupScoreRecordVo> GroupScoreRecordList { get; set; }

    }
}
