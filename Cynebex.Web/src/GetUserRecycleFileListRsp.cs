namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetUserRecycleFileListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUserRecycleFileListRsp class.
        /// </summary>
        public GetUserRecycleFileListRsp()
        {
            // UserRecycleFileList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserRecycleFileListRsp class.
        /// </summary>
        public GetUserRecycleFileListRsp(IList<RecycleFileVo> userRecycleFileList = default(IList<RecycleFileVo>))
        {
            UserRecycleFileList = userRecycleFileList;
            // CustomInit runs after the assignment, so it can supply a default list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The element type is RecycleFileVo, not UserFileVo; null means absent, and empty means
        /// the recycle bin returned nothing.
        /// </summary>
        [JsonProperty(PropertyName = "userRecycleFileList")]
        public IList<RecycleFileVo> UserRecycleFileList { get; set; }

    }
}
