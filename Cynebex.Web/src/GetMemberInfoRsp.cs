namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetMemberInfoRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetMemberInfoRsp class.
        /// </summary>
        public GetMemberInfoRsp()
        {
            // MemberInfoList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetMemberInfoRsp class.
        /// </summary>
        public GetMemberInfoRsp(IList<MemberInfoVo> memberInfoList = default(IList<MemberInfoVo>))
        {
            MemberInfoList = memberInfoList;
            // CustomInit runs after the assignment, so it sees the list passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// A list is used even though one user's info might be expected; callers must handle zero,
        /// one or several entries.
        /// </summary>
        [JsonProperty(PropertyName = "memberInfoList")]
        public IList<MemberInfoVo> MemberInfoList { get; set; }

    }
}
