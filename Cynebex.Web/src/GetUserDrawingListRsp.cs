namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetUserDrawingListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetUserDrawingListRsp class.
        /// </summary>
        public GetUserDrawingListRsp()
        {
            // UserDrawingList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetUserDrawingListRsp class.
        /// </summary>
        public GetUserDrawingListRsp(IList<UserDrawingVo> userDrawingList = default(IList<UserDrawingVo>))
        {
            UserDrawingList = userDrawingList;
            // CustomInit runs after the assignment, so it can replace a null list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Callers must handle both null, meaning absent, and empty, meaning no drawings.
        /// </summary>
        [JsonProperty(PropertyName = "userDrawingList")]
        public IList<UserDrawingVo> UserDrawingList { get; set; }

    }
}
