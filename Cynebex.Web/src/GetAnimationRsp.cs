namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;

    public partial class GetAnimationRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetAnimationRsp class.
        /// </summary>
        public GetAnimationRsp()
        {
            // AnimationPath stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetAnimationRsp class.
        /// </summary>
        public GetAnimationRsp(string animationPath = default(string))
        {
            AnimationPath = animationPath;
            // CustomInit runs after the assignment, so it can adjust the path.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The string is kept exactly as received; nothing checks that it is a well-formed path.
        /// </summary>
        [JsonProperty(PropertyName = "animationPath")]
        public string AnimationPath { get; set; }

    }
}
