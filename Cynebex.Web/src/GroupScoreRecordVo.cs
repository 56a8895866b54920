namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public  partial class GroupScoreRecordVo
    {
        /// <summary>
        /// Initializes a new instance of the GroupScoreRecordVo class.
        /// </summary>
        public GroupScoreRecordVo()
        {
            // Builds an empty record; both lists stay null, not empty, until assigned.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GroupScoreRecordVo class.
        /// </summary>
        public GroupScoreRecordVo(string createTime = default(string), System.Collections.Generic.IList<string> firstGroupList = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<GroupScoreVo> groupScoreList = default(System.Collections.Generic.IList<GroupScoreVo>), string recordId = default(string))
        {
            // CreateTime is kept as a raw string, so no date parsing happens here and its format
            // is whatever the server sends.
            CreateTime = createTime;
            // The lists are stored by reference as passed; no copy is made here.
            FirstGroupList = firstGroupList;
            GroupScoreList = groupScoreList;
            RecordId = recordId;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "createTime")]
        public string CreateTime { get; set; }

        [JsonProperty(PropertyName = "firstGroupList")]
        public System.Collections.Generic.IList<string> FirstGroupList { get; set; }

        /// <summary>
        /// A missing or null "groupScoreList" leaves this null, so callers must check before
        /// iterating.
        /// </summary>
        [JsonProperty(PropertyName = "groupScoreList")]
        public System.Collections.Generic.IList<GroupScoreVo> GroupScoreList { get; set; }

        [JsonProperty(PropertyName = "recordId")]
        public string RecordId { get; set; }

    }
}
