namespace Cynebex.Web.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class GetAnimationListRsp
    {
        /// <summary>
        /// Initializes a new instance of the GetAnimationListRsp class.
        /// </summary>
        public GetAnimationListRsp()
        {
            // AnimationTypeList stays null when the JSON field is absent.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GetAnimationListRsp class.
        /// </summary>
        public GetAnimationListRsp(IList<AnimationTypeVo> animationTypeList = default(IList<AnimationTypeVo>))
        {
            AnimationTypeList = animationTypeList;
            // CustomInit runs after the list is stored, so it can replace a null list.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// A null list means the field was missing, and an empty list means none were returned;
        /// callers must handle both.
        /// </summary>
        [JsonProperty(PropertyName = "animationTypeList")]
        public IList<AnimationTypeVo> AnimationTypeList { get; set; }

    }
}
