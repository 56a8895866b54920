namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetCoursewareListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetCoursewareListRsp class.
        /// </summary>
        public GetCoursewareListRsp()
        {
            // CoursewareList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetCoursewareListRsp class.
        /// </summary>
        public GetCoursewareListRsp(IList<UserCoursewareVo> coursewareList = default(IList<UserCoursewareVo>))
        {
            CoursewareList = coursewareList;
            // CustomInit runs after the assignment, so it can replace a null list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The element type is shared with GetCoursewareDetailRsp.Courseware; null means absent,
        /// and empty means no coursework.
        /// </summary>
        [JsonProperty(PropertyName = "coursewareList")]
        public IList<UserCoursewareVo> CoursewareList { get; set; }

    }
}
