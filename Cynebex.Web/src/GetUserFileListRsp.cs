namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetUserFileListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUserFileListRsp class.
        /// </summary>
        public GetUserFileListRsp()
        {
            // TotalCount and UserFileList stay null when absent from the JSON.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserFileListRsp class.
        /// </summary>
        public GetUserFileListRsp(int? totalCount = default(int?), IList<UserFileVo> userFileList = default(IList<UserFileVo>))
        {
            TotalCount = totalCount;
            UserFileList = userFileList;
            // TotalCount is stored independently of UserFileList.Count.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// TotalCount may be larger than UserFileList.Count, for example 57 in total with only 20
        /// returned here.
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int? TotalCount { get; set; }

        /// <summary>
        /// UserFileVo is shared with GetShareFileInfoRsp, so changes to it affect both responses.
        /// </summary>
        [JsonProperty(PropertyName = "userFileList")]
        public IList<UserFileVo> UserFileList { get; set; }

    }
}
