namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetCoursewareDetailRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetCoursewareDetailRsp class.
        /// </summary>
        public GetCoursewareDetailRsp()
        {
            // Courseware stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetCoursewareDetailRsp class.
        /// </summary>
        public GetCoursewareDetailRsp(UserCoursewareVo courseware = default(UserCoursewareVo))
        {
            Courseware = courseware;
            // CustomInit runs after the assignment, so it sees the object passed in.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// This is the same UserCoursewareVo type used by GetCoursewareListRsp, so changes to it
        /// affect both responses.
        /// </summary>
        [JsonProperty(PropertyName = "courseware")]
        public UserCoursewareVo Courseware { get; set; }

    }
}
