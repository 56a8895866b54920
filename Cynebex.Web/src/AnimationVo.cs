namespace Cynebex.Web.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// AnimationVo
    /// </summary>
    public class AnimationVo
    {
        /// <summary>
        /// Initializes a new instance of the AnimationVo class.
        /// </summary>
        public AnimationVo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AnimationVo class.
        /// </summary>
        public AnimationVo(string animationId = default(string), string coverImgUrl = default(string), int? memberOnly = default(int?), string name = default(string))
        {
            // Every field is nullable, so absent values come back as null rather than defaults.
            AnimationId = animationId;
            CoverImgUrl = coverImgUrl;
            MemberOnly = memberOnly;
            Name = name;
        }

        [JsonProperty(PropertyName = "animationId")]
        public string AnimationId { get; set; }

        [JsonProperty(PropertyName = "coverImgUrl")]
        public string CoverImgUrl { get; set; }

        /// <summary>
        /// Kept as a nullable integer, not a flag, so callers must handle null as well as each
        /// number.
        /// </summary>
        [JsonProperty(PropertyName = "memberOnly")]
        public int? MemberOnly { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
