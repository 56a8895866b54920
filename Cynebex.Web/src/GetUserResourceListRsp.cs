namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetUserResourceListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUserResourceListRsp class.
        /// </summary>
        public GetUserResourceListRsp()
        {
            // TotalCount and UserResourceList stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserResourceListRsp class.
        /// </summary>
        public GetUserResourceListRsp(int? totalCount = default(int?), IList<UserResourceVo> userResourceList = default(IList<UserResourceVo>))
        {
            TotalCount = totalCount;
            UserResourceList = userResourceList;
            // TotalCount is stored independently of UserResourceList.Count.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// TotalCount may exceed UserResourceList.Count when only one page of results is returned.
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int? TotalCount { get; set; }

        /// <summary>
        /// UserResourceVo is shared with GetShareFileInfoRsp, so changes to it affect both
        /// responses.
        /// </summary>
        [JsonProperty(PropertyName = "userResourceList")]
        public IList<UserResourceVo> UserResourceList { get; set; }

    }
}
