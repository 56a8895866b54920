namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// ys会话中红线图附件列表响应
    /// </summary>
    public partial class UserDrawingFileListRsp
    {
        /// <summary>
        /// Initializes a new instance of the UserDrawingFileListRsp class.
        /// </summary>
        public UserDrawingFileListRsp()
        {
            // FileList is left null by this constructor; callers should treat null and empty as no
            // drawings.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserDrawingFileListRsp class.
        /// </summary>
        public UserDrawingFileListRsp(IList<UserDrawingFileVo> fileList = default(IList<UserDrawingFileVo>))
        {
            // The list is stored as given, not copied, so changes to the caller's list show
            // through this object.
            FileList = fileList;
            // CustomInit runs after the list is assigned.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets 红线图附件列表
        /// </summary>
        [JsonProperty(PropertyName = "fileList")]
        public IList<UserDrawingFileVo> FileList { get; set; }

    }
}
