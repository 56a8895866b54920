namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetUserShareListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUserShareListRsp class.
        /// </summary>
        public GetUserShareListRsp()
        {
            // ShareList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserShareListRsp class.
        /// </summary>
        public GetUserShareListRsp(IList<UserFileShareVo> shareList = default(IList<UserFileShareVo>))
        {
            ShareList = shareList;
            // CustomInit runs after the assignment, so it sees the list passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Callers must handle both null, meaning absent, and empty, meaning no shares.
        /// </summary>
        [JsonProperty(PropertyName = "shareList")]
        public IList<UserFileShareVo> ShareList { get; set; }

    }
}
